/*
 * These plain data holders carry DocuSign input and output: documents as a name with bytes,
 * envelope request details, JWT credentials, envelope status, expiration and reminder settings,
 * and one recipient.
 */
using DocuSign.eSign.Model;
using System;
using System.Collections.Generic;

namespace Fennorix.Integrations.DocuSign
{
    /// <summary>
    /// ExtractFilesFromZip fills these with each zip entry's full path as Name.
    /// </summary>
    public class DocumentDTO
    {
        public byte[] Content { get; set; }

        public string Name { get; set; }
        
        public DocumentDTO(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public DocumentDTO()
        {
        }
    }

    public class EnvelopeInformation
    {
        public EnvelopeInformation()
        {

        }
        /// <summary>
        /// Signer and carbon-copy recipients are each described by separate lists of emails, names
        /// and, for signers, order numbers.
        /// </summary>
        public List<DocumentDTO> Documents { get; set; }
        public List<string> SignersEmails { get; set; }
        public List<string> SignersNames { get; set; }
        public List<string> CarbonCopyEmails { get; set; }
        public List<string> CarbonCopyNames { get; set; }
        public List<int> SignersOrder { get; set; }
        public string EmailSubject { get; set; }
        /// <summary>
        /// Expiration and reminder settings are all kept as strings, not as flags or numbers.
        /// </summary>
        public ExpirationInputDTO Expiration { get; set; }
        public ReminderInputDTO Reminder { get; set; }
    }

    public class Credentials
    {
        public string ClientId { get; set; }
        /// <summary>
        /// This is the user the JWT token acts for under the impersonation scope.
        /// </summary>
        public string ImpersonatedUserId { get; set; }
        /// <summary>
        /// This value is used as the OAuth base path for token and user info calls and as the host
        /// of the consent URL.
        /// </summary>
        public string AuthServer { get; set; }
        /// <summary>
        /// Key text that AuthenticateWithJwt converts to ASCII bytes.
        /// </summary>
        public string PrivateKey { get; set; }
        public Credentials() { }
    }

    public class EnvelopeStatusOutputDTO
    {
        public string Status { get; set; }
        public DateTimeOffset SentDateTime { get; set; }
        public DateTimeOffset StatusChangedDateTime { get; set; }
    }

    public class ExpirationInputDTO
    {
        public string ExpireEnabled { get; set; }
        public string ExpireAfter { get; set; }
        public string ExpireWarn { get; set; }
    }

    public class ReminderInputDTO
    {
        public string ReminderEnabled { get; set; }
        public string ReminderDelay { get; set; }
        public string ReminderFrequency { get; set; }
    }

    public class RecipientInformation
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
    }
}
