/*
 * Carries settings for creating or updating a template data domain: ids, control type, name and
 * description, XML configuration, data source settings, value limits, a runtime Type and a
 * read-only flag.
 */
using Fennorix.DataSource.Configuration;
using Qframework.Common;
using System;
using System.Xml;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CreateUpdateTemplateDataDomainRequest
    {
        public Guid Id { get; set; }

        public string PackageId { get; set; }

        public ControlType ControlType { get; set; }

        public bool RequiresDataDescription { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public XmlDocument ConfigurationXml { get; set; }

        public DataSourceType DataSourceType { get; set; }

        public DataSourceConfigBase DataSourceConfiguration { get; set; }

        /// <summary>
        /// The numeric limits are plain value types, so any left unset arrive as zero.
        /// </summary>
        public int MaxLength { get; set; }

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        public Type DataType { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
