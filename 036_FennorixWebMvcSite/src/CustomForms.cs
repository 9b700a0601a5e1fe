namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// Names of the default custom forms of the site configuration (defaultCustomForms).
    /// </summary>
    public static class CustomForms
    {
        public const string StartFlow = "StartFlow";
        public const string FlowForm = "FlowForm";
        public const string TaskResponse = "TaskResponse";
    }
}
