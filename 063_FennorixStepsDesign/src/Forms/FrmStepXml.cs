namespace Fennorix.Steps.Design.Forms
{
    /// <summary>The dialog of the StepXml step: its name, description and configuration.</summary>
    public class FrmStepXml : FrmStepBase
    {
    }
}
