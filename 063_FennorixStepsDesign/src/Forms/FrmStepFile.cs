namespace Fennorix.Steps.Design.Forms
{
    /// <summary>The dialog of the StepFile step: its name, description and configuration.</summary>
    public class FrmStepFile : FrmStepBase
    {
    }
}
