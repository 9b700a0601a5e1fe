using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A login name to check before a user is created with it, in a security provider.
    /// </summary>
    [Serializable]
    public class ValidateUserNameRequest
    {
        public string UserName { get; set; }

        public Guid SecurityProviderId { get; set; }

        public Guid? UserId { get; set; }
    }
}
