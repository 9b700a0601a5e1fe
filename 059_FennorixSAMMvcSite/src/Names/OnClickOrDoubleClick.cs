namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The row event that calls a table's default action.
    /// </summary>
    public static class OnClickOrDoubleClick
    {
        public const string Click = "click";
    }
}
