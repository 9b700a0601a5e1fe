namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The engine queue's procedures in the Oracle schema.
    /// </summary>
    internal static class DataProcedure
    {
        public const string RethreadFlowToProcess = "RETHREAD_FLOW_TO_PROCESS";
    }
}
