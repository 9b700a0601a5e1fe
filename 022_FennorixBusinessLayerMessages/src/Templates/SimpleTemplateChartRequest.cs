/*
 * Request message with a session that names one chart by its Guid, for use through
 * ITemplateChartRequest.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using Fennorix.BusinessLayer.Messages.Interfaces;
    using Qframework.BackEnd.Messages;
    using System;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    public class SimpleTemplateChartRequest : BaseRequestWithSession, ITemplateChartRequest {
        
        private System.Guid chartId;
        
        /// <summary>
        /// XmlSerializer writes ChartId as an attribute of the element instead of a child element.
        /// </summary>
        [XmlAttribute()]
        public System.Guid ChartId {
            get {
                return this.chartId;
            }
            set {
                this.chartId = value;
            }
        }
    }
}
