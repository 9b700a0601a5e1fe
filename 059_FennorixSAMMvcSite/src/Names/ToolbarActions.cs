namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The action bars and actions of an editable table's toolbar.
    /// </summary>
    public static class ToolbarActions
    {
        public const string Actions = "Actions";
        public const string Add = "Add";
        public const string Delete = "Delete";
        public const string MoveUp = "MoveUp";
        public const string MoveDown = "MoveDown";
    }
}
