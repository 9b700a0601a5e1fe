namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// Where a template pattern comes from.
    /// </summary>
    public enum TemplateCategory
    {
        File,
        Sample
    }
}
