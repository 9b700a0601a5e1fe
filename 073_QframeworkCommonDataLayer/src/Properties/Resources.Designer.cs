namespace Qframework.Common.DataLayer.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("Qframework.Common.DataLayer.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string ArgumentTransactionIsRolledback {
            get {
                return ResourceManager.GetString("ArgumentTransactionIsRolledback", resourceCulture);
            }
        }

        internal static string CannotDeleteData {
            get {
                return ResourceManager.GetString("CannotDeleteData", resourceCulture);
            }
        }

        internal static string CannotOpenDatabase {
            get {
                return ResourceManager.GetString("CannotOpenDatabase", resourceCulture);
            }
        }

        internal static string CannotReachData {
            get {
                return ResourceManager.GetString("CannotReachData", resourceCulture);
            }
        }

        internal static string CannotUnencryptPassword {
            get {
                return ResourceManager.GetString("CannotUnencryptPassword", resourceCulture);
            }
        }

        internal static string CannotUpdateData {
            get {
                return ResourceManager.GetString("CannotUpdateData", resourceCulture);
            }
        }

        internal static string ConnTransNotSetProperly {
            get {
                return ResourceManager.GetString("ConnTransNotSetProperly", resourceCulture);
            }
        }

        internal static string DataAccessConfigurationCannotBeNull {
            get {
                return ResourceManager.GetString("DataAccessConfigurationCannotBeNull", resourceCulture);
            }
        }

        internal static string UnsupportedDataProvider {
            get {
                return ResourceManager.GetString("UnsupportedDataProvider", resourceCulture);
            }
        }

        internal static string WrongParameterCount {
            get {
                return ResourceManager.GetString("WrongParameterCount", resourceCulture);
            }
        }
    }
}
