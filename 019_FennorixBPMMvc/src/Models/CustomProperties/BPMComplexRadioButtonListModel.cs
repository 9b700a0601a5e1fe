namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A list of radio buttons, each option showing its own control (its subcomponent).
    /// </summary>
    public class BPMComplexRadioButtonListModel : BPMComplexRadioButtonModel
    {
    }
}
