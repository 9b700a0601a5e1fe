/*
 * Request message with a session that names one view by its Guid, for use through
 * ITemplateViewRequest.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using Fennorix.BusinessLayer.Messages.Interfaces;
    using Qframework.BackEnd.Messages;
    using System;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    public class SimpleTemplateViewRequest : BaseRequestWithSession, ITemplateViewRequest {
        
        private System.Guid viewId;
        
        /// <summary>
        /// XmlSerializer writes ViewId as an attribute of the element instead of a child element.
        /// </summary>
        [XmlAttribute()]
        public System.Guid ViewId {
            get {
                return this.viewId;
            }
            set {
                this.viewId = value;
            }
        }
    }
}
