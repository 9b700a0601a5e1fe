namespace Fennorix.Steps.Design.Forms
{
    /// <summary>The dialog of the StepDataBase step: its name, description and configuration.</summary>
    public class FrmStepDataBase : FrmStepBase
    {
    }
}
