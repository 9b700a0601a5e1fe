using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The response of a task: the options offered and the key chosen (Value).
    /// </summary>
    public class TaskResponseModel : InteractionItemModel
    {
        public List<SelectListItem> Options { get; set; } = new List<SelectListItem>();

        /// <summary>
        /// The option of the chosen key; a key the options do not hold stands for itself.
        /// </summary>
        public SelectListItem GetSelectedOption()
        {
            return Options.FirstOrDefault(o => o.Value == Value) ?? new SelectListItem { Value = Value, Text = Value };
        }
    }
}
