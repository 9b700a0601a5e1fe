namespace Fennorix.Shared.Mvc.Site.Models.Repository
{
    /// <summary>
    /// The data source the editor posted: its content, key and type.
    /// </summary>
    public class DataSourceEditorContent
    {
        public string DataSourceContent { get; set; }

        public string DataSourceContentKey { get; set; }

        public string DataSourceContentType { get; set; }
    }
}
