namespace Fennorix.Steps.RunTime.Properties {
    
    /// <summary>
    /// The strings of the step run time (Resources.resx).
    /// </summary>
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fennorix.Steps.RunTime.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string AttachmentNotFound {
            get {
                return ResourceManager.GetString("AttachmentNotFound", Culture);
            }
        }
        
        public static string NotAnExecutableStep {
            get {
                return ResourceManager.GetString("NotAnExecutableStep", Culture);
            }
        }
        
        public static string FormulaStepError {
            get {
                return ResourceManager.GetString("FormulaStepError", Culture);
            }
        }
    }
}
