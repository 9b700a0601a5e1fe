namespace Fennorix.SAM.Mvc.ViewModels.Panels
{
    /// <summary>
    /// The access level a list table's group is shown with.
    /// </summary>
    public static class AccessLevelActions
    {
        public const string AccessRead = "AccessRead";
    }
}
