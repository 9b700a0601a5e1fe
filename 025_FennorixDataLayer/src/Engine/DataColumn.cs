namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The columns of the engine queue's table in the Oracle schema: the thread's state and the service that runs it.
    /// </summary>
    internal static class DataColumn
    {
        public const string FlowID = "FLOW_ID";
        public const string FtP_TenantId = "TENANT_ID";
        public const string FtP_FlowID = "FLOW_ID";
        public const string FtP_Status = "STATUS";
        public const string FtP_StackID = "STACK_ID";
        public const string FtP_CheckAfter = "CHECK_AFTER";
        public const string FtP_ServerRoleType = "SERVER_ROLE_TYPE";
        public const string FtP_Service = "SERVICE";
        public const string FtP_ServerPort = "SERVER_PORT";
        public const string FtP_ConnectionProtocol = "CONNECTION_PROTOCOL";
        public const string FtP_ServerPath = "SERVER_PATH";
        public const string FtP_ServerMachine = "SERVER_MACHINE";
        public const string FtP_TargetNamespace = "TARGET_NAMESPACE";
    }
}
