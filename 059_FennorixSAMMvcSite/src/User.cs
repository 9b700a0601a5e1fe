namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The user module, whose actions the user panels name (Urls.Action&lt;User&gt;).
    /// </summary>
    public abstract class User
    {
    }
}
