namespace Qframework.BusinessLayer.Messages.Security
{
    public partial class SimpleSecurityMemberMessage
    {
        /// <summary>
        /// Whether the member may sign in or be addressed; the public services report it.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
    }
}
