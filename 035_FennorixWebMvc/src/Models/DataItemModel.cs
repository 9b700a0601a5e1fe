using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A data item of a flow: the template datum it holds, its values and the history of their
    /// changes. Value is the first value, as a form's field posts it.
    /// </summary>
    public class DataItemModel
    {
        public Guid DataId { get; set; }
        public string Name { get; set; }
        public bool IsMultivalued { get; set; }
        public List<DataInstanceValue> Values { get; set; } = new List<DataInstanceValue>();
        public List<DataHistoryModel> History { get; set; } = new List<DataHistoryModel>();

        public string Value
        {
            get { return Values.FirstOrDefault()?.Value; }
            set { Values = new List<DataInstanceValue> { new DataInstanceValue { Value = value } }; }
        }
    }
}
