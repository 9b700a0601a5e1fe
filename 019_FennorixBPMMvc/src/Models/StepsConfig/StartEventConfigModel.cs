namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// The configuration panel of a start event.
    /// </summary>
    public class StartEventConfigModel : StepConfigBaseModel
    {
        protected override string DefaultName => "Start";
    }
}
