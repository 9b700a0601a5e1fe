namespace Fennorix.Windows.Controls
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>The strings and images of Fennorix.Windows.Controls (Resources.resx).</summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Fennorix.Windows.Controls.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string GraphLoadingUnhandledMessage {
            get {
                return ResourceManager.GetString("GraphLoadingUnhandledMessage", Culture);
            }
        }

        internal static string StartEvent {
            get {
                return ResourceManager.GetString("StartEvent", Culture);
            }
        }

        internal static string EndEvent {
            get {
                return ResourceManager.GetString("EndEvent", Culture);
            }
        }

        internal static string GateWays {
            get {
                return ResourceManager.GetString("GateWays", Culture);
            }
        }

        internal static string BpmActivitiES {
            get {
                return ResourceManager.GetString("BpmActivitiES", Culture);
            }
        }

        internal static string BpmnCalls {
            get {
                return ResourceManager.GetString("BpmnCalls", Culture);
            }
        }

        internal static string Data {
            get {
                return ResourceManager.GetString("Data", Culture);
            }
        }

        internal static string Initial {
            get {
                return ResourceManager.GetString("Initial", Culture);
            }
        }

        internal static string Ends {
            get {
                return ResourceManager.GetString("Ends", Culture);
            }
        }

        internal static string Decisions {
            get {
                return ResourceManager.GetString("Decisions", Culture);
            }
        }

        internal static string Processes {
            get {
                return ResourceManager.GetString("Processes", Culture);
            }
        }

        internal static string Calls {
            get {
                return ResourceManager.GetString("Calls", Culture);
            }
        }

        internal static string Other {
            get {
                return ResourceManager.GetString("Other", Culture);
            }
        }

        internal static string StepsLoadingUnhandledMessage {
            get {
                return ResourceManager.GetString("StepsLoadingUnhandledMessage", Culture);
            }
        }

        internal static string WorkletLoadingUnhandledMessage {
            get {
                return ResourceManager.GetString("WorkletLoadingUnhandledMessage", Culture);
            }
        }

        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", Culture);
            }
        }

        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", Culture);
            }
        }

        internal static string Paste {
            get {
                return ResourceManager.GetString("Paste", Culture);
            }
        }

        internal static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", Culture);
            }
        }

        internal static string StepsScope {
            get {
                return ResourceManager.GetString("StepsScope", Culture);
            }
        }

        internal static Bitmap handledevents {
            get {
                return (Bitmap)ResourceManager.GetObject("handledevents", Culture);
            }
        }

        /// <summary>The error list's icon.</summary>
        internal static object hv()
        {
            return ResourceManager.GetObject("hv", Culture);
        }
    }
}
