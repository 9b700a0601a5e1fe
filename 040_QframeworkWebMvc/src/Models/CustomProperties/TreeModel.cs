namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A tree shown as a form property; its nodes and node types stand in its options.
    /// </summary>
    public class TreeModel : PropertyModel
    {
        public TreeModelOptions Options { get; set; } = new TreeModelOptions();

        public string ContainerCssClasses { get; set; }
    }
}
