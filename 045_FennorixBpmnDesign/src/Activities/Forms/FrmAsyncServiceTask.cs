using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the AsyncServiceTask shape: its name, description and configuration.</summary>
    public class FrmAsyncServiceTask : FrmStepBase
    {
        /// <summary>readOnly opens it only to look.</summary>
        public FrmAsyncServiceTask(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        public bool ReadOnly { get; }
    }
}
