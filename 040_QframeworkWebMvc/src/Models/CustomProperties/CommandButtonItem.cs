namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One button of a button property.
    /// </summary>
    public class CommandButtonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public string Class { get; set; }
        public bool Selected { get; set; }
    }
}
