namespace Fennorix.DataLayer.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fennorix.DataLayer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ExceptionDbUnexpectedError {
            get {
                return ResourceManager.GetString("ExceptionDbUnexpectedError", resourceCulture);
            }
        }
        
        internal static string InvalidResponseKey {
            get {
                return ResourceManager.GetString("InvalidResponseKey", resourceCulture);
            }
        }
        
        internal static string OnlyOneGoogleMicrosoftProviderPerTenantAllowed {
            get {
                return ResourceManager.GetString("OnlyOneGoogleMicrosoftProviderPerTenantAllowed", resourceCulture);
            }
        }
        
        internal static string TenantMustBeSpecified {
            get {
                return ResourceManager.GetString("TenantMustBeSpecified", resourceCulture);
            }
        }
    }
}
