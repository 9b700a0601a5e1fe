namespace Fennorix.Common.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fennorix.Common.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AsynchronicHandler {
            get {
                return ResourceManager.GetString("AsynchronicHandler", resourceCulture);
            }
        }

        internal static string Boolean {
            get {
                return ResourceManager.GetString("Boolean", resourceCulture);
            }
        }

        public static string DataBaseConnection {
            get {
                return ResourceManager.GetString("DataBaseConnection", resourceCulture);
            }
        }

        internal static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }

        internal static string Decimal {
            get {
                return ResourceManager.GetString("Decimal", resourceCulture);
            }
        }

        internal static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }

        public static string Fennorix {
            get {
                return ResourceManager.GetString("Fennorix", resourceCulture);
            }
        }

        internal static string Guid {
            get {
                return ResourceManager.GetString("Guid", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        public static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }

        public static string SharePointConnection {
            get {
                return ResourceManager.GetString("SharePointConnection", resourceCulture);
            }
        }

        public static string SharePointOnlineConnection {
            get {
                return ResourceManager.GetString("SharePointOnlineConnection", resourceCulture);
            }
        }

        internal static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        public static string SynchronicHandler {
            get {
                return ResourceManager.GetString("SynchronicHandler", resourceCulture);
            }
        }

        public static string SystemUser {
            get {
                return ResourceManager.GetString("SystemUser", resourceCulture);
            }
        }

        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }

        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string WebServiceConnection {
            get {
                return ResourceManager.GetString("WebServiceConnection", resourceCulture);
            }
        }

        public static string TempAttachmentNotFoundInLocalStorage {
            get {
                return ResourceManager.GetString("TempAttachmentNotFoundInLocalStorage", resourceCulture);
            }
        }

        public static string UnknownAssembliesCodeExecutionErrorMessage {
            get {
                return ResourceManager.GetString("UnknownAssembliesCodeExecutionErrorMessage", resourceCulture);
            }
        }

        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
    }
}
