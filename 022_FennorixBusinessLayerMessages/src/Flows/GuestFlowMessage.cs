/*
 * Carries a flow message for a guest, adding a tenant and a custom form to the inherited flow
 * fields. It implements IGuestPackageRequest rather than the guest task interface, and carries no
 * token or email.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows {
    public class GuestFlowMessage : FlowMessage, IGuestPackageRequest {
        
        private System.Guid tenantId;
        
        private CustomFormMessage customForm;
        
        public System.Guid TenantId {
            get {
                return tenantId;
            }
            set {
                tenantId = value;
            }
        }
        
        public CustomFormMessage CustomForm {
            get {
                return customForm;
            }
            set {
                customForm = value;
            }
        }
        
        /// <summary>
        /// Reports the inherited VersionId, not FlowId as the guest task types do.
        /// </summary>
        public System.Guid RequestedItemId {
            get {
                return VersionId;
            }
        }
    }
}
