namespace Fennorix.Common
{
    /// <summary>
    /// The states of a job a bot runs for a flow step.
    /// </summary>
    public enum BotJobStatus
    {
        WaitingLocking,
        Executing,
        Executed,
        Failed
    }
}
