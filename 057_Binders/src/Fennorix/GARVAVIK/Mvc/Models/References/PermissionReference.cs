using Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Models.References
{
    /// <summary>
    /// An operation a role or member holds on a node, a package or a tool, under the Backend API's
    /// field names.
    /// </summary>
    public class PermissionReference
    {
        public string NodeName { get; set; }
        public string PackageName { get; set; }
        public string ToolName { get; set; }
        public string ItemName => NodeName ?? PackageName ?? ToolName;
        public string Operation { get; set; }
        public AccessLevel AccessLevel { get; set; }
    }
}
