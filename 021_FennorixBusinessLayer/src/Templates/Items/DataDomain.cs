using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A data domain a package declares: the type, range and source of the values of its data.
    /// </summary>
    public class DataDomain
    {
        public DataDomain()
        {
        }

        public DataDomain(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The full name of the type of the domain's values.
        /// </summary>
        public string DataTypeName { get; set; }

        /// <summary>
        /// The type of the domain's values; object when its name names no known type.
        /// </summary>
        public Type DataType
        {
            get { return Type.GetType(DataTypeName ?? string.Empty, false) ?? typeof(object); }
        }

        /// <summary>
        /// The package that declares the domain.
        /// </summary>
        public Guid ContainerId { get; set; }

        /// <summary>
        /// The control that shows the domain's values, by its ControlType name.
        /// </summary>
        public string DomainType { get; set; }

        public ControlType ControlType
        {
            get
            {
                ControlType controlType;
                return Enum.TryParse(DomainType, out controlType) ? controlType : default(ControlType);
            }
        }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }

        public int? MaxLength { get; set; }

        public bool RequiresDataDescription { get; set; }

        public string DataSourceType { get; set; }

        public string Configuration { get; set; }

        public string DataSourceConfigurationXml { get; set; }

        public DataDomain Copy(GuidCopyManager copyManager)
        {
            var copy = (DataDomain)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            return copy;
        }
    }
}
