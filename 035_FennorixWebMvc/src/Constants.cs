namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// Names the portal shares.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The theme a session falls back to (the layout's fallback skin).
        /// </summary>
        public const string DEFAULT_THEME_COLOR_NAME = "blue";
    }
}
