namespace Qframework.Web.Mvc
{
    /// <summary>
    /// How a property lays its label and control out.
    /// </summary>
    public enum LayoutMode
    {
        AsColumn
    }
}
