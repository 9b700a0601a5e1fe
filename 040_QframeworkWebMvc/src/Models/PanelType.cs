namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// How a form's panel is framed: as a site's primary panel or plainly.
    /// </summary>
    public enum PanelType
    {
        Primary,
        Simple
    }
}
