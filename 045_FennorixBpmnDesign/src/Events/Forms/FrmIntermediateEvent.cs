using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Events.Forms
{
    /// <summary>The dialog of the IntermediateEvent shape: its name, description and configuration.</summary>
    public class FrmIntermediateEvent : FrmStepBase
    {    }
}
