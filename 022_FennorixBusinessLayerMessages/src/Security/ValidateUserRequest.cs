using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A user's credentials in a tenant, to be checked without opening a session.
    /// </summary>
    [Serializable]
    public class ValidateUserRequest
    {
        public Guid TenantId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
