namespace Fennorix.EventHub.Connection.Constants
{
    /// <summary>
    /// The names of the root elements of step configurations the hub's events tell apart.
    /// </summary>
    public static class ElementNames
    {
        /// <summary>
        /// The BPMN steps, by the root element of their configuration XML (the configuration
        /// class's name, as XmlSerializer writes it).
        /// </summary>
        public static class Bpmn
        {
            public const string StartEvent = "StartEventConfiguration";

            public const string UserTask = "UserTaskConfiguration";
        }
    }
}
