using Fennorix.Steps.Design.Forms;

namespace Fennorix.Bpmn.Design.Artifacts.Forms
{
    /// <summary>The dialog of the Artifact shape: its name, description and configuration.</summary>
    public class FrmArtifact : FrmStepBase
    {    }
}
