/*
 * Carries an attachment message for a guest, adding the guest's email, tenant and token to the
 * inherited attachment fields. GetTokenContent combines Email and TenantId with the inherited
 * FlowId, FlowStepId and FlowStepToId into a GuestTaskTokenContent. RequestedItemId reports
 * FlowId, so both read the flow identity from the base class.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows {
    [System.Serializable()]
    public class GuestAttachmentMessage : AttachmentMessage, Qframework.Common.Security.IWithToken, IGuestTaskRequest {
        
        private string email;
        
        private System.Guid tenantId;
        
        private string token;
        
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
        
        /// <summary>
        /// Built anew on each call from the current values, so later changes to Email or TenantId
        /// show in the next result.
        /// </summary>
        public Qframework.Common.Security.ITokenContent GetTokenContent() {
            return new Fennorix.BusinessLayer.Messages.Security.Tokens.GuestTaskTokenContent(Email, TenantId, FlowId, FlowStepId, FlowStepToId);
        }
    }
}
