namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names the role panel gives its module, groups, properties (a role's members), columns and actions.
    /// </summary>
    public static partial class Constants
    {
        public const string TEMPLATE_ROLE_CORE = "BPSitePropertiesTemplateRole";
        public const string TEMPLATE_ROLE_ICON_CLASS = "bpmnTemplateRole";
        public const string TEMPLATE_ROLE_RESTRICTIONS_FORMATTER_CORE = "templateRoleRestrictionFormatter";
        public const string PRESENTATION_GROUP_CORE = "Presentation";
        public const string RESTRICT_MEMBER_SELECTION_CORE = "Restrictions";
        public const string RESTRICTIONS_CORE = "RestrictsMemberSelection";
        public const string APPLY_RULE_CORE = "ApplyRule";
        /// <summary>
        /// These property names equal the TemplateRoleModel members they edit: Members,
        /// IsMultiUser, Rule, Label, TabOrder, ToolTip.
        /// </summary>
        public const string PROPERTY_MEMBER_CORE = "Members";
        public const string IS_MULTI_USER_CORE = "IsMultiUser";
        public const string RULE_CORE = "Rule";
        public const string LABEL_PROPERTY_CORE = "Label";
        public const string TAB_ORDER_CORE = "TabOrder";
        public const string TOOL_TIP_PROPERTY_CORE = "ToolTip";
        public const string NAME_PROPERTY = "Name";
        public const string ID = "Id";
        public const string CHECKED_CORE = "Checked";
        public const string COMBOBOX_CORE = "combobox";
        public const string SEARCH_MEMBER = "searchMember";
        public const string SLASH = "/";
        public const string ADD_CORE = "Add";
        public const string REMOVE_CORE = "Remove";
        public const string EDIT_ICON_CLASS_CORE = "fa-plus";
        public const string REMOVE_ICON_CLASS_CORE = "fa-trash-o";
        /// <summary>
        /// NoBatchActions and BatchActions are the two table settings names, one for a table
        /// without batch actions and one for a table with them.
        /// </summary>
        public const string NO_BATCH_ACTION_SETTINGS_CORE = "NoBatchActions";
        public const string BATCH_ACTION_SETTINGS_CORE = "BatchActions";

    }
}
