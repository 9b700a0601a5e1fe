namespace Fennorix.EventHub.Connection.Constants
{
    /// <summary>
    /// The texts an action's details are shown in: {0} the label, {1} the value.
    /// </summary>
    public static class ActionDetailFormats
    {
        public const string AssignStep_AssignUser = "{0}: {1}";
    }
}
