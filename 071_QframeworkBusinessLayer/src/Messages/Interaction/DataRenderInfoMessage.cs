using System;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// What a form needs to render a value of a data domain: the domain's type, limits and
    /// configuration.
    /// </summary>
    [Serializable]
    public class DataRenderInfoMessage
    {
        public Guid DomainId { get; set; }

        public string DomainName { get; set; }

        public string DataType { get; set; }

        public string DomainType { get; set; }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }

        public int? MaxLength { get; set; }

        public bool RequiresDataDescription { get; set; }

        public string DataSourceType { get; set; }

        public string ConfigurationXml { get; set; }
    }
}
