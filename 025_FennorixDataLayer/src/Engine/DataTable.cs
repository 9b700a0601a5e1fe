namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The engine queue's table in the Oracle schema.
    /// </summary>
    internal static class DataTable
    {
        public const string FlowToProcess = "FLOW_TO_PROCESS";
    }
}
