using System;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// Base of the kind-specific sender settings. A sender with a password overrides the password members;
    /// the others keep these defaults (no password, nothing to retrieve).
    /// </summary>
    public abstract class SenderConfigurationModel
    {
        public virtual Boolean NeedsToRetrieveStoredPassword()
        {
            return false;
        }

        public virtual String GetSenderConfigurationPassword()
        {
            return null;
        }

        public virtual void SetSenderConfigurationPassword(String password)
        {
        }
    }
}
