namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The addresses an attachments control of a page calls.
    /// </summary>
    public class AttachmentsRenderOptions
    {
        /// <summary>
        /// All values are set once here, and the properties have no setters. The URIs are stored as
        /// given.
        /// </summary>
        public AttachmentsRenderOptions(bool isStartFlow, string getUploadUri, string uploadUri, string uploadDataUri, string downloadDataUri)
        {
            IsStartFlow = isStartFlow;
            GetUploadUri = getUploadUri;
            UploadUri = uploadUri;
            UploadDataUri = uploadDataUri;
            DownloadDataUri = downloadDataUri;
        }

        public bool IsStartFlow { get; }
        public string GetUploadUri { get; }
        public string UploadUri { get; }
        public string UploadDataUri { get; }
        public string DownloadDataUri { get; }
    }
}
