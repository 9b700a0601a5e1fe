using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// The help provider of the tool's forms: it opens the help file the program names once at
    /// start, unless a form gives its own.
    /// </summary>
    public class FormHelpProvider : HelpProvider
    {
        private static string defaultHelpFilePath;

        public static void Initialize(string helpFilePath)
        {
            defaultHelpFilePath = helpFilePath;
        }

        /// <summary>
        /// A help file for this form only; null uses the program's.
        /// </summary>
        public string SpecificHelpFilePath { get; set; }

        public override string HelpNamespace
        {
            get { return SpecificHelpFilePath ?? defaultHelpFilePath; }
            set { SpecificHelpFilePath = value; }
        }
    }
}
