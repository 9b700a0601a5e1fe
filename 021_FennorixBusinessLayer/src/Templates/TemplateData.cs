using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A data item of a template version (packages area; only what the flow run time reads).
    /// </summary>
    public class TemplateData
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The .NET type of the item's values.
        /// </summary>
        public Type DataType { get; set; }

        public bool Multiple { get; set; }

        public Qframework.Common.ControlType ControlType { get; set; }
    }
}
