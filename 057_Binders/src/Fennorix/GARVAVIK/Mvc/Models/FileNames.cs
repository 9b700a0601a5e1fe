namespace Fennorix.GARVAVIK.Mvc.Models
{
    /// <summary>
    /// The file names and types of an exported organization node: gzipped or plain JSON.
    /// </summary>
    public static class FileNames
    {
        public const string ExportExtension = ".gz";
        public const string ExportExtensionNoBinary = ".json";
        public const string MimeTypeExport = "application/gzip";
        public const string MimeTypeText = "application/json";
    }
}
