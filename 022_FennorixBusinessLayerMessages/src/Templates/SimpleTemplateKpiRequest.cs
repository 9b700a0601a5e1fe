/*
 * Request message with a session that names one KPI by its Guid, for use through
 * ITemplateKpiRequest.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using Fennorix.BusinessLayer.Messages.Interfaces;
    using Qframework.BackEnd.Messages;
    using System;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    public class SimpleTemplateKpiRequest : BaseRequestWithSession, ITemplateKpiRequest {
        
        private System.Guid kpiId;
        
        /// <summary>
        /// XmlSerializer writes KpiId as an attribute of the element instead of a child element.
        /// </summary>
        [XmlAttribute()]
        public System.Guid KpiId {
            get {
                return this.kpiId;
            }
            set {
                this.kpiId = value;
            }
        }
    }
}
