using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Events.Forms
{
    /// <summary>The dialog of the EndEvent shape: its name, description and configuration.</summary>
    public class FrmEndEvent : FrmStepBase
    {    }
}
