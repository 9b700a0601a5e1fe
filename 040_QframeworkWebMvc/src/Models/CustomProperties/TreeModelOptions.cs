using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A tree property's node types (by type name, the client tree's settings of each) and its nodes.
    /// </summary>
    public class TreeModelOptions
    {
        public Dictionary<string, Dictionary<string, object>> Types { get; set; } = new Dictionary<string, Dictionary<string, object>>();
        public List<TreeDataModel> TreeData { get; set; } = new List<TreeDataModel>();
    }
}
