using System.Collections.Generic;
using Fennorix.BusinessLayer.DataFields;

namespace Fennorix.BusinessLayer.Templates.Items
{
    public partial class TemplateData
    {
        /// <summary>
        /// The values a flow's item starts with: the default value, when there is one.
        /// </summary>
        public List<DataInstance> DefaultValues
        {
            get { return DefaultValue == null ? new List<DataInstance>() : new List<DataInstance> { new DataInstance(DefaultValue) }; }
        }

        /// <summary>
        /// The full name of the .NET type of the item's values.
        /// </summary>
        public string DataTypeName { get { return DataType == null ? null : DataType.FullName; } }
    }
}
