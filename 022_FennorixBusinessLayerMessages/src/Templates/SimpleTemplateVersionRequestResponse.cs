/*
 * Describes one version of a template. The version id goes in the inherited PackageId and the
 * template it belongs to in ContainerId. On top of that it adds two form configurations and three
 * flags.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using System;
    
    
    [Serializable()]
    public class SimpleTemplateVersionRequestResponse : SimpleTemplateRequestResponse {
        
        /// <summary>
        /// Null until assigned, like flowEditFormConfig, so readers must allow for a missing form
        /// configuration.
        /// </summary>
        private FormConfigurationMessage flowFormConfig;
        
        private FormConfigurationMessage flowEditFormConfig;
        
        /// <summary>
        /// Defaults to false, as do resolveTags and allowStartAsGuest, so any flag that is not set
        /// reads as off.
        /// </summary>
        private bool isDraft;
        
        private bool resolveTags;
        
        private bool allowStartAsGuest;

        /// <summary>
        /// Has no backing field: it returns PackageId, which holds the version's own id.
        /// </summary>
        public System.Guid VersionId {
            get {
                return this.PackageId;
            }
        }

        /// <summary>
        /// Overrides the base mapping from PackageId to ContainerId. For example, with PackageId V
        /// and ContainerId T, VersionId gives V and TemplateId gives T, whereas the base class
        /// would give V for both.
        /// </summary>
        public override System.Guid TemplateId {
            get {
                return this.ContainerId;
            }
        }
        
        public FormConfigurationMessage FlowFormConfig {
            get {
                return this.flowFormConfig;
            }
            set {
                this.flowFormConfig = value;
            }
        }
        
        public FormConfigurationMessage FlowEditFormConfig {
            get {
                return this.flowEditFormConfig;
            }
            set {
                this.flowEditFormConfig = value;
            }
        }
        
        public bool IsDraft {
            get {
                return this.isDraft;
            }
            set {
                this.isDraft = value;
            }
        }
        
        public bool ResolveTags {
            get {
                return this.resolveTags;
            }
            set {
                this.resolveTags = value;
            }
        }
        
        public bool AllowStartAsGuest {
            get {
                return this.allowStartAsGuest;
            }
            set {
                this.allowStartAsGuest = value;
            }
        }
    }
}
