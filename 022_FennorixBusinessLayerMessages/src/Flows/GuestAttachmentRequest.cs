/*
 * Carries an attachment request for a guest, holding email, tenant and token next to the inherited
 * request fields. It mirrors the guest attachment message: GetTokenContent packs Email, TenantId
 * and the inherited FlowId, FlowStepId and FlowStepToId into a GuestTaskTokenContent, and
 * RequestedItemId reports FlowId.
 */
using Fennorix.BusinessLayer.Messages.Security.Tokens;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows {
    [System.Serializable()]
    public class GuestAttachmentRequest : AttachmentRequest, Qframework.Common.Security.IWithToken, IGuestTaskRequest {
        
        private string email;
        
        private System.Guid tenantId;
        
        private string token;
        
        /// <summary>
        /// With XmlSerializer, Email is written as an attribute of the request element instead of a
        /// child element, while TenantId and Token keep the default element form.
        /// </summary>
        [XmlAttribute()]
        public string Email {
            get {
                return email;
            }
            set {
                email = value;
            }
        }
        
        public System.Guid TenantId {
            get {
                return tenantId;
            }
            set {
                tenantId = value;
            }
        }
        
        public string Token {
            get {
                return token;
            }
            set {
                token = value;
            }
        }
        
        public System.Guid RequestedItemId {
            get {
                return FlowId;
            }
        }
        
        public Qframework.Common.Security.ITokenContent GetTokenContent() {
            return new Fennorix.BusinessLayer.Messages.Security.Tokens.GuestTaskTokenContent(Email, TenantId, FlowId, FlowStepId, FlowStepToId);
        }
    }
}
