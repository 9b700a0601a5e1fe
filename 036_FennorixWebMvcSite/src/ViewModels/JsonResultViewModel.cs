namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// The JSON reply of the site's actions to its scripts: the result, its data and a message.
    /// </summary>
    public class JsonResultViewModel
    {
        public JsonResultType Result { get; set; }
        public object Data { get; set; }
        public string Message { get; set; }
    }
}
