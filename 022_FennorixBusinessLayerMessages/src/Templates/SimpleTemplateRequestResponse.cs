/*
 * Adds a production version id and an error-flow notification flag to the package message, and
 * exposes the package's id under a template name.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using System;
    
    
    [Serializable()]
    public class SimpleTemplateRequestResponse : SimplePackageRequestResponse {
        
        private System.Guid productionVersionId;
        
        private bool notifyErrorFlows;

        /// <summary>
        /// Has no backing field: it returns PackageId, so setting PackageId sets the template id.
        /// It is virtual because the version message overrides it to return ContainerId.
        /// </summary>
        public virtual System.Guid TemplateId {
            get {
                return this.PackageId;
            }
        }
        
        public System.Guid ProductionVersionId {
            get {
                return this.productionVersionId;
            }
            set {
                this.productionVersionId = value;
            }
        }
        
        public bool NotifyErrorFlows {
            get {
                return this.notifyErrorFlows;
            }
            set {
                this.notifyErrorFlows = value;
            }
        }
    }
}
