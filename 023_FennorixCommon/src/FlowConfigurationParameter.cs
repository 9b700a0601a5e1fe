namespace Fennorix.Common
{
    /// <summary>
    /// Where the flows keep what they configure outside the database.
    /// </summary>
    public static class FlowConfigurationParameter
    {
        /// <summary>
        /// The web application's folder (a virtual path) of the attachments uploaded before their
        /// flow or task is sent.
        /// </summary>
        public const string LocalTempStoragePath = "~/App_Data/TempAttachments";
    }
}
