using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Gateways.Forms
{
    /// <summary>The dialog of the GatewayBasic shape: its name, description and configuration.</summary>
    public class FrmGatewayBasic : FrmStepBase
    {    }
}
