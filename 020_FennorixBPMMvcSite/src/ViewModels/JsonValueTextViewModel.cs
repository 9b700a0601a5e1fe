namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// An option of a picker: the value sent back and the markup shown.
    /// </summary>
    public class JsonValueTextViewModel
    {
        public string Value { get; set; }
        public string Text { get; set; }
    }
}
