namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// The languages of the menus, as the two-letter codes the patterns are localized under.
    /// </summary>
    public static class SettingsObject
    {
        public const string CZECH_MENU_LANGUAGE = "cs";
        public const string ENGLISH_MENU_LANGUAGE = "en";
    }
}
