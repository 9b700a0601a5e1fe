using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the CallActivity shape: its name, description and configuration.</summary>
    public class FrmCallActivity : FrmStepBase
    {    }
}
