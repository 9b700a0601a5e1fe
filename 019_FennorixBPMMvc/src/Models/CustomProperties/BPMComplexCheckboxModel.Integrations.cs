namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A check box whose change the page reports to the panel's module (the credentials of a connection).
    /// </summary>
    public partial class BPMComplexCheckboxModel
    {
        public bool Triggering { get; set; }
    }
}
