namespace Fennorix.BusinessLayer.DirectoryServices.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Resources.resourceMan, null))
                {
                    global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager(StringTable.t(-280861610), typeof(Resources).Assembly);
                    Resources.resourceMan = resourceManager;
                }
                return Resources.resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return Resources.resourceCulture;
            }
            set
            {
                Resources.resourceCulture = value;
            }
        }

        public static string DirectoryObjectNotFound
        {
            get
            {
                return Resources.ResourceManager.GetString(StringTable.t(-280861547), Resources.resourceCulture);
            }
        }

        public static string InvalidDirectoryObject
        {
            get
            {
                return Resources.ResourceManager.GetString(StringTable.t(-280861513), Resources.resourceCulture);
            }
        }

        public static string InvalidUserNameOrPassword
        {
            get
            {
                return Resources.ResourceManager.GetString(StringTable.t(-280861486), Resources.resourceCulture);
            }
        }

        public static string LoginNameNotFoundInLdap
        {
            get
            {
                return Resources.ResourceManager.GetString(StringTable.t(-280861454), Resources.resourceCulture);
            }
        }
    }
}
