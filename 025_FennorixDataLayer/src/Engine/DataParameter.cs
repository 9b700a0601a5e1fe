namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The parameters of the engine queue's procedures in the Oracle schema.
    /// </summary>
    internal static class DataParameter
    {
        public const string TenantIdColumn = "P_TENANT_ID";
        public const string FlowIDColumn = "P_FLOW_ID";
        public const string ThreadIDColumn = "P_THREAD_ID";
        public const string StatusColumn = "P_STATUS";
        public const string CheckAfterColumn = "P_CHECK_AFTER";
    }
}
