using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the ScriptTask shape: its name, description and configuration.</summary>
    public class FrmScriptTask : FrmStepBase
    {    }
}
