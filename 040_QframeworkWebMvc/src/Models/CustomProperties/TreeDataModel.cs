namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One node of a tree property: its id, text, node type and the item it stands for.
    /// </summary>
    public class TreeDataModel
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
        public object Data { get; set; }
    }
}
