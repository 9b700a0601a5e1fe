/*
 * Request message with a session that identifies one custom dashboard by its Guid, for use through
 * ITemplateCustomDashboardRequest.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using Fennorix.BusinessLayer.Messages.Interfaces;
    using Qframework.BackEnd.Messages;
    using System;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    public class SimpleTemplateCustomDashboardRequest : BaseRequestWithSession, ITemplateCustomDashboardRequest {
        
        private System.Guid customDashboardId;
        
        /// <summary>
        /// XmlSerializer writes CustomDashboardId as an attribute of the element instead of a child
        /// element.
        /// </summary>
        [XmlAttribute()]
        public System.Guid CustomDashboardId {
            get {
                return this.customDashboardId;
            }
            set {
                this.customDashboardId = value;
            }
        }
    }
}
