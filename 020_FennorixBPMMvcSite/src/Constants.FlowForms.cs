namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The groups and properties of the flow's form and handled events panels.
    /// </summary>
    public static partial class Constants
    {
        public const string GROUP_SCOPES = "Scopes";
        public const string GROUP_FORM = "Form";
        public const string GROUP_VALIDATIONS = "Validations";
        public const string GROUP_EVENTAPPLIED = "EventApplied";
        public const string PROPERTY_SCOPE_TYPE = "ScopeType";
    }
}
