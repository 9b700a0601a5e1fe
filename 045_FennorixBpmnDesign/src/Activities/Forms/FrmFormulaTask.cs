using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the FormulaTask shape: its name, description and configuration.</summary>
    public class FrmFormulaTask : FrmStepBase
    {    }
}
