using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Events.Forms
{
    /// <summary>The dialog of the CatchSignalIntermediateEvent shape: its name, description and configuration.</summary>
    public class FrmCatchSignalIntermediateEvent : FrmStepBase
    {    }
}
