namespace Fennorix.SAM.Mvc.ViewModels.Panels
{
    /// <summary>
    /// The names of the list tables' actions, their icons' CSS classes and the event that runs the default one.
    /// </summary>
    public static class UIHelper
    {
        public const string ADD = "add";
        public const string EDIT = "edit";
        public const string VIEW = "view";
        public const string DELETE = "delete";
        public const string ENABLE = "enable";
        public const string DISABLE = "disable";
        public const string CONFIGURE = "configure";
        public const string DOUBLE_CLICK_EVENT = "dblclick";
        public const string ADD_OUTLINE_ICON = "mdi mdi-plus-circle-outline";
        public const string EDIT_OUTLINE_ICON = "mdi mdi-pencil-outline";
        public const string VIEW_OUTLINE_ICON = "mdi mdi-eye-outline";
        public const string DELETE_OUTLINE_ICON = "mdi mdi-delete-outline";
        public const string CHECK_CIRCLE_WITHOUT_COLOR_ICON = "mdi mdi-check-circle";
        public const string MINUS_CIRCLE_WITHOUT_COLOR_ICON = "mdi mdi-minus-circle";
        public const string MDI_TOOLS_ICON = "mdi mdi-tools";
    }
}
