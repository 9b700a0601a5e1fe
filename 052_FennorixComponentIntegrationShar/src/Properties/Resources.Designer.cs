namespace Fennorix.ComponentIntegration.SharePointIntegration.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("Fennorix.ComponentIntegration.SharePointIntegration.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string AttachmentArgumentName {
            get {
                return ResourceManager.GetString("AttachmentArgumentName", resourceCulture);
            }
        }

        internal static string CreateItemOperationName {
            get {
                return ResourceManager.GetString("CreateItemOperationName", resourceCulture);
            }
        }

        internal static string DestinationPathArgumentName {
            get {
                return ResourceManager.GetString("DestinationPathArgumentName", resourceCulture);
            }
        }

        internal static string NoContentType {
            get {
                return ResourceManager.GetString("NoContentType", resourceCulture);
            }
        }

        internal static string UploadDocumentOperationName {
            get {
                return ResourceManager.GetString("UploadDocumentOperationName", resourceCulture);
            }
        }
    }
}
