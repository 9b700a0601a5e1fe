namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The icon classes of the editable tables' actions.
    /// </summary>
    public static class IconClasses
    {
        public const string Add = GeneralIcons.Add;
    }
}
