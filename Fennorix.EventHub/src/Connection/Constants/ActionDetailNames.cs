namespace Fennorix.EventHub.Connection.Constants
{
    /// <summary>
    /// The element names of the XML that records an action's details.
    /// </summary>
    public static class ActionDetailNames
    {
        public const string XmlRoot = "ActionDetail";

        public const string AssignStep_AssignedUserId = "AssignedUserId";
    }
}
