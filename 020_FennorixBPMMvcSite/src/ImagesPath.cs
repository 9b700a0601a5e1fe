namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The site's images the controllers name.
    /// </summary>
    public static class ImagesPath
    {
        public const string MembersSecurityRoleIconColor = "~/Content/Images/roles.png";
    }
}
