/*
 * Carries a task request for a guest with tenant and email, plus an optional pair of flow step
 * action ids. FromFlowStepAction uses that pair to tell whether the request came through a flow
 * step action, and RequestedItemId reports the inherited FlowId. Unlike the other guest types
 * here, it holds no token and offers no token content.
 */
using Fennorix.BusinessLayer.Messages.Security.Tokens;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows {
    [System.Serializable()]
    public class GuestTaskRequest : TaskRequest, IGuestTaskRequest {
        
        private System.Guid tenantId;
        
        private string email;
        
        private System.Nullable<System.Guid> flowStepActionId;
        
        private System.Nullable<System.Guid> flowStepActionToId;
        
        public System.Guid TenantId {
            get {
                return tenantId;
            }
            set {
                tenantId = value;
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
        
        public System.Nullable<System.Guid> FlowStepActionId {
            get {
                return flowStepActionId;
            }
            set {
                flowStepActionId = value;
            }
        }
        
        public System.Nullable<System.Guid> FlowStepActionToId {
            get {
                return flowStepActionToId;
            }
            set {
                flowStepActionToId = value;
            }
        }
        
        /// <summary>
        /// True only when both ids have a value and neither is Guid.Empty. For example, a set
        /// FlowStepActionId with a null FlowStepActionToId gives false, and so does a pair where
        /// either id is Guid.Empty.
        /// </summary>
        public bool FromFlowStepAction {
            get {
                return ((FlowStepActionId.HasValue && (FlowStepActionId.Value != System.Guid.Empty)) 
                            && (FlowStepActionToId.HasValue && (FlowStepActionToId.Value != System.Guid.Empty)));
            }
        }
        
        public System.Guid RequestedItemId {
            get {
                return FlowId;
            }
        }
    }
}
