/*
 * Reports what a batch send produced: the Sids created, the recipients reached and the recipients
 * that failed. GetStatus derives Error, PartiallySent or Sent from these lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Integrations.WhatsApp.Response
{
    public class SendMessageResponse
    {
        public SendMessageResponse() { }

        public SendMessageResponse(IEnumerable<string> sentIds, IEnumerable<string> sentRecipients, IEnumerable<string> errorRecipients)
        {
            SentSids = sentIds;
            SentRecipients = sentRecipients;
            ErrorRecipients = errorRecipients;
        }

        public IEnumerable<string> SentSids { get; set; }

        public IEnumerable<string> SentRecipients { get; set; }

        public IEnumerable<string> ErrorRecipients { get; set; }

        /// <summary>
        /// Only Error sets HasError, so a partial send leaves it false.
        /// </summary>
        public bool HasError => GetStatus() == SendMessageResponseStatus.Error;

        public SendMessageResponseStatus GetStatus()
        {
            // With no Sids the result is Error, even when ErrorRecipients is empty. Null lists
            // throw.
            if (!SentSids.Any())
            {
                return SendMessageResponseStatus.Error;
            }
            else if (SentSids.Any() && ErrorRecipients.Any())
            {
                return SendMessageResponseStatus.PartiallySent;
            }
            else
            {
                return SendMessageResponseStatus.Sent;
            }
        }
    }
}
