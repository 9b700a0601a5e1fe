using System;
using System.Collections.Generic;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A data item of a flow form: the template datum it holds and its values.
    /// </summary>
    public class DataItemModel : InteractionItemModel
    {
        public Guid DataId { get; set; }
        public List<DataInstanceValue> Instances { get; set; } = new List<DataInstanceValue>();
    }
}
