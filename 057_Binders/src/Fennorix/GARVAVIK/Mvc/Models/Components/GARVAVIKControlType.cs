namespace Fennorix.GARVAVIK.Mvc.Models.Components
{
    /// <summary>
    /// The organization site's own controls.
    /// </summary>
    public enum GARVAVIKControlType
    {
        LDAPSelector
    }
}
