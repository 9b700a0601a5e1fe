/*
 * Identifies one template step by its own id and its class id. It also provides three static class
 * ids for particular step kinds.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using System;
    
    
    [Serializable()]
    public class SimpleTemplateStepMessage {
        
        private System.Guid templateStepId;
        
        private System.Guid templateStepClassId;

        /// <summary>
        /// Each read parses the literal into a new Guid, so nothing is cached. The same holds for
        /// the two properties below.
        /// </summary>
        public static System.Guid InitialTemplateStepClassId {
            get {
                return new Guid("INITIAL_TEMPLATE_STEP_CLASS_ID");
            }
        }

        public static System.Guid EndWorkletTemplateStepClassId {
            get {
                return new Guid("END_WORKLET_TEMPLATE_STEP_CLASS_ID");
            }
        }

        public static System.Guid StartEventTemplateStepClassId {
            get {
                return new Guid("START_EVENT_TEMPLATE_STEP_CLASS_ID");
            }
        }
        
        /// <summary>
        /// Guid.Empty until set, like TemplateStepClassId.
        /// </summary>
        public System.Guid TemplateStepId {
            get {
                return this.templateStepId;
            }
            set {
                this.templateStepId = value;
            }
        }
        
        public System.Guid TemplateStepClassId {
            get {
                return this.templateStepClassId;
            }
            set {
                this.templateStepClassId = value;
            }
        }
    }
}
