namespace Fennorix.DataLayer.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// These messages come from the same resource lookup. A culture-specific resource file
        /// replaces their text for that culture.
        /// </summary>
        internal static string OperationsForPackageNotSpecified {
            get {
                return ResourceManager.GetString("OperationsForPackageNotSpecified", resourceCulture);
            }
        }
        
        internal static string OperationsForNodeNotSpecified {
            get {
                return ResourceManager.GetString("OperationsForNodeNotSpecified", resourceCulture);
            }
        }
        
        internal static string CannotDeleteWithCulpable {
            get {
                return ResourceManager.GetString("CannotDeleteWithCulpable", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every key here, a key with no entry gives null rather than an error.
        /// </summary>
        internal static string TemplateStepClass {
            get {
                return ResourceManager.GetString("TemplateStepClass", resourceCulture);
            }
        }
        
        internal static string FlowStep {
            get {
                return ResourceManager.GetString("FlowStep", resourceCulture);
            }
        }
        
        internal static string TemplateStep {
            get {
                return ResourceManager.GetString("TemplateStep", resourceCulture);
            }
        }
    }
}
