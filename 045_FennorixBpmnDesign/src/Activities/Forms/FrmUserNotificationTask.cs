using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Activities.Forms
{
    /// <summary>The dialog of the UserNotificationTask shape: its name, description and configuration.</summary>
    public class FrmUserNotificationTask : FrmStepBase
    {    }
}
