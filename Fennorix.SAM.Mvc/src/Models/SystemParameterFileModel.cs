namespace Fennorix.SAM.Mvc.Models
{
    /// <summary>
    /// A file parameter's value: the file's content in Base64 and its extension.
    /// </summary>
    public class SystemParameterFileModel
    {
        public string Base64 { get; set; }
        public string ExtensionFile { get; set; }
    }
}
