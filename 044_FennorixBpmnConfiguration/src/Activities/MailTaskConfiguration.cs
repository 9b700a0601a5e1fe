/*
 * Holds the settings of a step that sends email: recipients, subject, body and attachments as
 * strings, sender details, SMTP credentials, and flags for encryption and HTML bodies.
 */
using System;
using Fennorix.Steps.Configuration;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class MailTaskConfiguration : StepConfigBase
    {
        public string ErrorConnector { get; set; }

        //Recipients
        public string To { get; set; }

        //Email Message Definition
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Attachments { get; set; }


        //Sender

        public string FromName { get; set; }
        public string FromAddress { get; set; }
        public bool UseSystemConfiguration { get; set; } //true to use system server config

        public string SmtpUserName { get; set; }
        public string SmtpPassword { get; set; }


        //Msc
        public bool IsEncrypted { get; set; }
        public bool IsBodyHtml { get; set; }


        /// <summary>
        /// UseSystemConfiguration starts true, the other two flags start false and every string
        /// starts null.
        /// </summary>
        public MailTaskConfiguration()
        {
            UseSystemConfiguration = true;
        }
    }
}
