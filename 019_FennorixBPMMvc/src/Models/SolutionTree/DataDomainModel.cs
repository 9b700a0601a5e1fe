using System;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Common;
using Fennorix.DataSource.Configuration;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A data domain of a package: the control and the values its data take.
    /// </summary>
    public class DataDomainModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ControlType ControlType { get; set; }
        public bool RequiresDataDescription { get; set; }
        public XmlDocument ConfigurationXml { get; set; }
        public DataSourceType DataSourceType { get; set; }
        public DataSourceConfigBase DataSourceConfiguration { get; set; }
        /// <summary>
        /// Source is a read-only alias of DataSourceConfiguration, so setting one changes what the
        /// other returns.
        /// </summary>
        public DataSourceConfigBase Source => DataSourceConfiguration;
        public int MaxLength { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        /// <summary>
        /// DataType is string unless it is set, so a new domain holds text.
        /// </summary>
        public Type DataType { get; set; } = typeof(string);
        public bool IsReadOnly { get; set; }

        public TemplateItemType ItemType => TemplateItemType.DataDomain;

        /// <summary>
        /// ContainerId goes out as the PackageId string. Source and ItemType are not sent, because
        /// they follow from other fields.
        /// </summary>
        public CreateUpdateTemplateDataDomainRequest ToCreateUpdateRequest()
        {
            return new CreateUpdateTemplateDataDomainRequest
            {
                Id = Id, PackageId = ContainerId.ToString(), Name = Name, Description = Description, ControlType = ControlType,
                RequiresDataDescription = RequiresDataDescription, ConfigurationXml = ConfigurationXml, DataSourceType = DataSourceType,
                DataSourceConfiguration = DataSourceConfiguration, MaxLength = MaxLength, MinValue = MinValue, MaxValue = MaxValue,
                DataType = DataType, IsReadOnly = IsReadOnly
            };
        }
    }
}
