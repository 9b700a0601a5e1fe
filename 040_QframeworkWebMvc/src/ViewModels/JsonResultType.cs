namespace Qframework.Web.Mvc.ViewModels
{
    /// <summary>
    /// Whether a JSON reply reports success.
    /// </summary>
    public enum JsonResultType
    {
        Error,
        Ok,
        Success
    }
}
