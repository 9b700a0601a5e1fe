namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names the template items' design-time panels (bots, custom forms) give their modules,
    /// groups, properties and options; a property's name is the model's member it edits.
    /// </summary>
    public static class Search
    {
        public static class DesignTime
        {
            public const string Bots = "BPSitePropertiesTemplateBot";
            public const string Bot = "bpmnTemplateBot";
            public const string CustomForm = "BPSitePropertiesTemplateCustomForm";
            public const string CustomFormIcon = "bpmnTemplateCustomForm";
            public const string General = "General";
            public const string Parameters = "Parameters";
            public const string Notification = "Notification";
            public const string Timeout = "TimeoutGroup";
            public const string ItemType = "ItemType";
            public const string ExecutableBy = "ExecutableBy";
            public const string Right = "Scope";
            public const string RightEnable = "ScopeEnabled";
            public const string None = "None";
            public const string Msmq = "Queue";
            public const string TableUndefinedDefaultValueCode = "NoNotification";
            public const string QueuePath = "QueuePath";
            public const string NotificationMode = "NotificationMode";
            public const string TimeEvaluationExpresion = "Timeout";
            public const string TimeOut = "TimeoutEnabled";
            public const string IsMvc = "IsMvc";
            /// <summary>
            /// "True" and "False" match bool.ToString, so a bool option's text compares directly.
            /// </summary>
            public const string Yes = "True";
            public const string No = "False";
            public const string Url = "Url";
            public const string UrlType = "UrlType";
            public const string ViewName = "ViewName";
            public const string AreaName = "AreaName";
            public const string ControllerName = "ControllerName";
            public const string ActionName = "ActionName";
            public const string CustomFormType = "CustomFormTypes";
            /// <summary>
            /// Joins several values in one string property: "a,b" split on it gives two entries.
            /// </summary>
            public const string StringPropertiesSeparator = ",";
        }
    }
}
