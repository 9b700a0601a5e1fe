using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A data item a package declares: a value its flows carry, of a data domain.
    /// </summary>
    public partial class TemplateData
    {
        public TemplateData()
        {
        }

        public TemplateData(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsArray { get; set; }

        public string DefaultValue { get; set; }

        public Guid DomainId { get; set; }

        /// <summary>
        /// The domain of the data, as far as it was read with it.
        /// </summary>
        public DataDomain DataDomain { get; set; }

        /// <summary>
        /// The package that declares the data.
        /// </summary>
        public Guid ContainerId { get; set; }

        public string GroupName { get; set; }

        public string LineBlock { get; set; }

        public string Label { get; set; }

        public short TabOrder { get; set; }

        public string ToolTip { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// The .NET type of the item's values, as the flow run time reads it.
        /// </summary>
        public Type DataType { get; set; }

        public bool Multiple { get; set; }

        public Qframework.Common.ControlType ControlType { get; set; }

        public TemplateData Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateData)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            copy.DomainId = copyManager.GetCopiedId(DomainId);
            return copy;
        }
    }
}
