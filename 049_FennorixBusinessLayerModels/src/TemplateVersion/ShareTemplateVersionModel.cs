namespace Fennorix.BusinessLayer.Models.TemplateVersion
{
    /// <summary>
    /// ShareTemplateVersionModel - Response model for embedded code
    /// </summary>
    public class ShareTemplateVersionModel
    {
        /// <summary>
        /// PublicUrl - Public Url of a template version
        /// </summary>
        public string PublicUrl { get; set; }

        /// <summary>
        /// EmbeddedCode - Html embedded code
        /// </summary>
        public string EmbeddedCode { get; set; }
    }
}
