using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Gateways.Forms
{
    /// <summary>The dialog of the GatewayConvergence shape: its name, description and configuration.</summary>
    public class FrmGatewayConvergence : FrmStepBase
    {    }
}
