namespace Qframework.Web.Mvc.ViewModels
{
    /// <summary>
    /// A JSON reply: its result, its message and the data it carries.
    /// </summary>
    public class JsonResultViewModel
    {
        public JsonResultType Result { get; set; }

        public string Message { get; set; }

        public object Data { get; set; }
    }
}
