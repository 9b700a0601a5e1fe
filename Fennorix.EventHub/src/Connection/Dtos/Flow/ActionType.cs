namespace Fennorix.EventHub.Connection.Dtos.Flow
{
    /// <summary>
    /// The names of the actions taken on a flow's tasks that the flow's events record.
    /// </summary>
    public static class ActionType
    {
        public const string AssignStep = "AssignStep";
    }
}
