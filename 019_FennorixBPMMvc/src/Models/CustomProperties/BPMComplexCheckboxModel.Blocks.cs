namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// When the check box blocks its subcomponent (ticked or not), and how a blocked one shows.
    /// </summary>
    public partial class BPMComplexCheckboxModel
    {
        public bool BlocksOnCheck { get; set; }

        public bool BlocksOnUnCheck { get; set; } = true;

        public bool HideSubcomponentOnBlock { get; set; }

        public bool ShowBlockedSubComponentReadOnly { get; set; } = true;
    }
}
