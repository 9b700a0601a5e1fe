namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Whether a pressed button stays shown as active.
    /// </summary>
    public enum KeepActiveButtons
    {
        None,
        False,
        Never,
        UntilClickedOutside,
        True
    }
}
