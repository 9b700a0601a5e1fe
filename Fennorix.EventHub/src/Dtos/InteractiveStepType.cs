namespace Fennorix.EventHub.Dtos
{
    /// <summary>
    /// The kinds of steps a user acts on.
    /// </summary>
    public enum InteractiveStepType
    {
        StartEvent,
        UserTask,
    }
}
