/*
 * Carries a task message for a guest, adding a custom form, token, email and tenant to the
 * inherited task fields. GetTokenContent packs Email, TenantId and the inherited FlowId,
 * FlowStepId and FlowStepToId into a GuestTaskTokenContent. RequestedItemId reports FlowId, as the
 * guest attachment types do.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows {
    [System.Serializable()]
    public class GuestTaskMessage : TaskMessage, Qframework.Common.Security.IWithToken, IGuestTaskRequest {
        
        /// <summary>
        /// Null until assigned, since nothing here creates a default form.
        /// </summary>
        private CustomFormMessage customForm;
        
        private string token;
        
        private string email;
        
        private System.Guid tenantId;
        
        public CustomFormMessage CustomForm {
            get {
                return customForm;
            }
            set {
                customForm = value;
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
        
        public System.Guid RequestedItemId {
            get {
                return FlowId;
            }
        }
        
        /// <summary>
        /// Built anew on each call, so it reflects the property values at the moment of the call.
        /// </summary>
        public Qframework.Common.Security.ITokenContent GetTokenContent() {
            return new Fennorix.BusinessLayer.Messages.Security.Tokens.GuestTaskTokenContent(Email, TenantId, FlowId, FlowStepId, FlowStepToId);
        }
    }
}
