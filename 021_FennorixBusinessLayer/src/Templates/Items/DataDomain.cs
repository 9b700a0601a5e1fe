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

        public string DataType { get; set; }

        public string DomainType { get; set; }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }

        public int? MaxLength { get; set; }

        public bool RequiresDataDescription { get; set; }

        public string DataSourceType { get; set; }

        public string Configuration { get; set; }

        public string DataSourceConfiguration { get; set; }

        public DataDomain Copy(GuidCopyManager copyManager)
        {
            var copy = (DataDomain)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            return copy;
        }
    }
}
