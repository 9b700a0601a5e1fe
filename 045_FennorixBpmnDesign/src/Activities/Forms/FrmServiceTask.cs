using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the ServiceTask shape: its name, description and configuration.</summary>
    public class FrmServiceTask : FrmStepBase
    {
        /// <summary>readOnly opens it only to look.</summary>
        public FrmServiceTask(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        public bool ReadOnly { get; }
    }
}
