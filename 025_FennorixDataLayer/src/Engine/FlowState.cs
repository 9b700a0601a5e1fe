namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The status of a thread in the engine's queue (the base adapter's pending and released values).
    /// </summary>
    public enum FlowState
    {
        ToProcess = 0,
        Processed = 10,
        TimedOut = 20
    }
}
