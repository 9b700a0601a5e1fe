/*
 * Describes a chart template query for a package, with an inheritance flag, a scope and chart-type
 * filters that narrow which charts match.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplateChartRequestResponse : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// XmlSerializer writes each property marked this way as an attribute of the message
        /// element, not as a child element.
        /// </summary>
        [XmlAttribute]
        public Boolean IncludeInherited { get; set; }
        [XmlAttribute]
        public ViewScope ChartScopeRestrictions { get; set; }
        [XmlAttribute]
        public Guid PackageId { get; set; }
        [XmlAttribute]
        public Int64 PackageCorrelativeId { get; set; }
        [XmlAttribute]
        public Guid ChartId { get; set; }
        [XmlAttribute]
        public Guid ChartOwner { get; set; }
        [XmlAttribute]
        public Boolean HighLightChart { get; set; }
        [XmlAttribute]
        public ChartType[] ChartTypeRestrictions { get; set; }
    }
}
