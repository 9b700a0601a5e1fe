namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// Request values that pick among actions of one name (RequireRequestValue).
    /// </summary>
    public static class ReqParam
    {
        public const string TemplateId = "templateId";
        public const string FlowId = "flowId";
        public const string Token = "token";
    }
}
