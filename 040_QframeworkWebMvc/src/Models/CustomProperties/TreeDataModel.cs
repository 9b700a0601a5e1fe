using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One node of a tree property: its id, text, node type, parent, state (e.g. selected), whether
    /// it has children to load and the item it stands for.
    /// </summary>
    public class TreeDataModel
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
        public object Data { get; set; }
        public string Parent { get; set; }
        public bool Children { get; set; }
        public Dictionary<string, bool> State { get; set; }
    }
}
