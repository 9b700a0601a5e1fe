namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The views the site's controllers name, and the directory explorer's containers and tree node types.
    /// </summary>
    public static class Constants
    {
        public const string CONTAINER_TREE = "DirectoryTree";
        public const string CONTAINER_USER_TABLE = "DirectoryUsers";
        public const string NODE_TYPE_ORGANIZATIONAL_UNIT = "organizationUnit";
        public const string NODE_TYPE_GROUP = "group";

        public static class Views
        {
            public const string CalendarBody = "~/Views/Calendar/_CalendarBody.cshtml";
        }
    }
}
