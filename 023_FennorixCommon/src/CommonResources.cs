namespace Fennorix.Common
{
    /// <summary>
    /// Content types the sites give the files they send back, completed by the file's extension.
    /// </summary>
    public static class CommonResources
    {
        public const string TextFiles = "text/";
    }
}
