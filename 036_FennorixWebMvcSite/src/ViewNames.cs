namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// Shared views the flow controllers show by name.
    /// </summary>
    public static class ViewNames
    {
        public const string DisplayMessageBox = "DisplayMessageBox";
        public const string StartCustomFormFromDesigner = "StartCustomFormFromDesigner";
        public const string DisplayTaskCustomFormFromDesigner = "DisplayTaskCustomFormFromDesigner";
    }
}
