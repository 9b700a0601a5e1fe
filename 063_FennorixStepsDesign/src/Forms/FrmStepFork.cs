namespace Fennorix.Steps.Design.Forms
{
    /// <summary>The dialog of the StepFork step: its name, description and configuration.</summary>
    public class FrmStepFork : FrmStepBase
    {
    }
}
