namespace Fennorix
{
    /// <summary>
    /// Names the sites share.
    /// </summary>
    public static class FennorixGlobals
    {
        /// <summary>
        /// The header that marks a reply as a site's resource script.
        /// </summary>
        public const string ResourceManagerCacheHTTPHeader = "X-ResourceManagerCache";
    }
}
