using System;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// The settings of an SMTP sender: its server, the account it logs on with and the address it sends as.
    /// </summary>
    public class SMTPConfigurationModel : SenderConfigurationModel
    {
        public String Host { get; set; }

        public Int32 Port { get; set; } = 25;

        public Int32 Timeout { get; set; }

        public Boolean EnableSsl { get; set; }

        public String UserName { get; set; }

        public String Password { get; set; }

        public String SystemUserName { get; set; }

        public String SystemEmail { get; set; }

        /// <summary>
        /// An account given with no password, or with the mask its panel shows for the stored one, keeps the stored one.
        /// </summary>
        public override Boolean NeedsToRetrieveStoredPassword()
        {
            return !String.IsNullOrEmpty(UserName) && (String.IsNullOrEmpty(Password) || Password == "**********");
        }

        public override String GetSenderConfigurationPassword()
        {
            return Password;
        }

        public override void SetSenderConfigurationPassword(String password)
        {
            Password = password;
        }
    }
}
