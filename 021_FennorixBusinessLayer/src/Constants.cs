namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// Names shared by the business layer: the suffixes of the pattern resources per language.
    /// </summary>
    public static class Constants
    {
        public const string TemplatePatternResourceCsSfx = "_cs";
        public const string TemplatePatternResourceEnSfx = "_en";
        public const string TemplatePatternResourceDefaultSfx = "";
    }
}
