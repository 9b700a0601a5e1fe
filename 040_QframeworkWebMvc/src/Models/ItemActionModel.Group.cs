using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models
{
    public partial class ItemActionModel
    {
        /// <summary>
        /// A table's group of actions holding this one action, under its name.
        /// </summary>
        public static implicit operator Dictionary<string, ItemActionModel>(ItemActionModel action)
        {
            return new Dictionary<string, ItemActionModel> { { action.Name, action } };
        }
    }
}
