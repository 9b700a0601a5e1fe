/*
 * Wraps an e-signature connection so callers can send documents for signing, read an envelope's
 * status, download its signed documents as extracted files, and void an envelope. Sending runs one
 * fixed pipeline: blank recipient entries are stripped, then required and matching counts are
 * checked, and only then is an envelope definition built and sent. Building the envelope numbers
 * the documents, signers and carbon copies, and turns missing signer orders into a routing
 * position after the highest given one. All remote work goes through the single connection held by
 * the instance, and the envelope id given to the read and cancel calls must parse as a GUID.
 */
using DocuSign.eSign.Model;
using Fennorix.Common.Integrations;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fennorix.Integrations.DocuSign
{
    public class DocuSignIntegration
    {
        private IDocuSignConnection _connection;
        /// <summary>
        /// Counter for the RecipientId of each signer and carbon copy. It is never reset, so a
        /// second send through the same instance continues numbering where the previous one
        /// stopped.
        /// </summary>
        private int _recipientId = 0;

        public DocuSignIntegration(Credentials credentials)
        {
            _connection = new DocuSignConnection(credentials);
        }

        public DocuSignIntegration(IDocuSignConnection docuSignConnection)
        {
            _connection = docuSignConnection;
        }

        public string SendDocumentToBeSigned(EnvelopeInformation envelopeInformation)
        {
            return this.ProcessAndSendEnvelope(envelopeInformation);
        }

        public EnvelopeStatusOutputDTO GetDocumentToSignStatus(string envelopeId)
        {
            this.ValidateEnvelopeId(envelopeId);

            var envelope = this.GetEnvelope(envelopeId);

            // Both timestamps are parsed with DateTimeOffset.Parse, so a missing or malformed
            // value from the envelope throws here.
            return new EnvelopeStatusOutputDTO
            {
                Status = envelope.Status,
                SentDateTime = DateTimeOffset.Parse(envelope.SentDateTime),
                StatusChangedDateTime = DateTimeOffset.Parse(envelope.StatusChangedDateTime)
            };
        }

        public List<DocumentDTO> GetDocumentsSentToSign(string envelopeId)
        {
            this.ValidateEnvelopeId(envelopeId);

            var documentsResponse = GetDocumentsFromEnvelope(envelopeId);

            // The connection returns the documents as one zip stream, which is unpacked into one
            // DocumentDTO per entry.
            return ZipHelper.ExtractFilesFromZip(documentsResponse);
        }

        private Stream GetDocumentsFromEnvelope(string envelopeId)
        {
            return _connection.GetDocuments(envelopeId);
        }

        public void CancelDocumentSigning(string envelopeId, string reasonToCancel)
        {
            this.ValidateRequiredInformationToCancel(envelopeId, reasonToCancel);
            // The status "voided" with a reason is sent as a partial envelope update; only these
            // two fields are set.
            this.UpdateEnvelopeStatusToVoided(envelopeId, reasonToCancel);
        }

        private void UpdateEnvelopeStatusToVoided(string envelopeId, string reasonToCancel)
        {
            var envelopeUpdated = new Envelope { Status = "voided", VoidedReason = reasonToCancel };

            this.UpdateEnvelope(envelopeId, envelopeUpdated);
        }

        private void UpdateEnvelope(string envelopeId, Envelope envelopeUpdated)
        {
            _connection.UpdateEnvelope(envelopeId, envelopeUpdated);
        }

        private Envelope GetEnvelope(string envelopeId)
        {
            return _connection.GetEnvelope(envelopeId);
        }

        private string ProcessAndSendEnvelope(EnvelopeInformation envelopeInformation)
        {
            // Cleaning runs first so the checks below count only real entries; for example, signer
            // e-mails that are all blank fail the empty-signers check instead of passing with
            // blank addresses.
            this.RemoveEmptyValues(envelopeInformation);

            this.ValidateRequiredInformationToSendEnvelope(envelopeInformation);

            this.ValidateInconsistentInformation(envelopeInformation);

            return this.SendEnvelopeViaEmail(envelopeInformation);
        }

        private string SendEnvelopeViaEmail(EnvelopeInformation envelopeInformation)
        {
            try
            {
                var emailEnvelope = this.MakeEnvelope(envelopeInformation, "sent");

                return this._connection.SendEnvelope(emailEnvelope);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so any failure from building or sending
                // reaches the caller unchanged.
                throw;
            }
        }

        private EnvelopeDefinition MakeEnvelope(EnvelopeInformation envelopeInformation, string envStatus)
        {
            EnvelopeDefinition env = new EnvelopeDefinition();

            this.SetEmailSubjectToEnvelope(envelopeInformation, env);

            this.AddDocumentsToEnvelope(envelopeInformation.Documents, env);

            this.SetRecipientsToEnvelope(env, envelopeInformation);

            this.SetNotificationsToEnvelope(env, envelopeInformation);

            // Status "sent" makes the envelope go out on creation rather than stay a draft.
            env.Status = envStatus;

            return env;
        }

        private void SetNotificationsToEnvelope(EnvelopeDefinition envelope, EnvelopeInformation envelopeInformation)
        {
            var notification = new Notification
            {
                Expirations = this.CreateExpirationTime(envelopeInformation.Expiration),
                Reminders = this.CreateReminders(envelopeInformation.Reminder)
            };

            envelope.Notification = notification;
        }

        private Reminders CreateReminders(ReminderInputDTO reminder)
        {
            return new Reminders
            {
                ReminderEnabled = reminder.ReminderEnabled,
                ReminderDelay = reminder.ReminderDelay,
                ReminderFrequency = reminder.ReminderFrequency
            };
        }

        private Expirations CreateExpirationTime(ExpirationInputDTO expiration)
        {
            return new Expirations
            {
                ExpireEnabled = expiration.ExpireEnabled,
                ExpireAfter = expiration.ExpireAfter,
                ExpireWarn = expiration.ExpireWarn
            };
        }

        private void SetRecipientsToEnvelope(EnvelopeDefinition envelope, EnvelopeInformation envelopeInformation)
        {
            var recipients = new Recipients
            {
                Signers = this.CreateSignersList(envelopeInformation.SignersEmails, envelopeInformation.SignersNames, envelopeInformation.SignersOrder),
                CarbonCopies = this.CreateCarbonCopiesList(envelopeInformation.CarbonCopyEmails, envelopeInformation.CarbonCopyNames)
            };

            envelope.Recipients = recipients;
        }

        private void SetEmailSubjectToEnvelope(EnvelopeInformation envelopeInformation, EnvelopeDefinition envelope)
        {
            envelope.EmailSubject = envelopeInformation.EmailSubject;
        }

        private void AddDocumentsToEnvelope(List<DocumentDTO> documents, EnvelopeDefinition envelope)
        {
            envelope.Documents = new List<Document>();

            // Document ids are 1-based and follow list order, so three documents get "1", "2" and
            // "3".
            int documentNumber = 0;
            foreach (var document in documents)
            {
                documentNumber++;
                var docInput = this.CreateDocument(document, documentNumber);

                envelope.Documents.Add(docInput);
            }
        }

        private Document CreateDocument(DocumentDTO document, int id)
        {
            var contentBase64 = Convert.ToBase64String(document.Content);

            string extension = this.GetDocumentExtension(document.Name);

            // The extension is checked before the Document is built, so an unaccepted file type
            // stops the whole send.
            FilesManager.ValidateDocumentExtension(extension, document.Name);

            return new Document
            {
                DocumentBase64 = contentBase64,
                Name = document.Name,
                FileExtension = extension.ToLower(),
                DocumentId = id.ToString()
            };
        }

        private List<Signer> CreateSignersList(List<string> signersEmail, List<string> signersName, List<int> order)
        {
            var signers = new List<Signer>();
            var signersInformation = this.CreateSignersInformation(signersEmail, signersName, order);

            // The greatest routing order among signers, used to place signers with no order after
            // all ordered ones.
            var highestOrderSigner = signersInformation.OrderByDescending(signer => signer.Order).FirstOrDefault().Order;

            // signersInformation is lazy, and each pass builds fresh objects, so the order fix and
            // CreateSigner must act on the same item in this one loop; a fix made in an earlier
            // pass would be lost.
            foreach (var signerInfo in signersInformation)
            {
                this.CheckIfOrderIsLessPriority(signerInfo, highestOrderSigner);

                signers.Add(this.CreateSigner(signerInfo));
            }

            return signers;
        }

        private Signer CreateSigner(RecipientInformation signerInfo)
        {
            _recipientId++;

            return new Signer
            {
                Email = signerInfo.Email,
                Name = signerInfo.Name,
                RecipientId = _recipientId.ToString(),
                RoutingOrder = signerInfo.Order.ToString()
            };
        }

        private void CheckIfOrderIsLessPriority(RecipientInformation info, int highestOrderSigner)
        {
            // An order of 0 means none was given. With orders [2, 0, 1] the highest is 2, so the
            // middle signer gets 3; if every order is 0, all signers get 1 and sign in parallel.
            info.Order = info.Order == 0 ? highestOrderSigner + 1 : info.Order;
        }

        private IEnumerable<RecipientInformation> CreateSignersInformation(List<string> signersEmail, List<string> signersName, List<int> order)
        {
            // Pads missing orders with 0 so the Zip below keeps every signer. For example, three
            // e-mails with order [1] become orders [1, 0, 0].
            if (order.Count < signersEmail.Count)
            {
                this.FillWithZeros(ref order, signersEmail.Count);
            }

            // Zip stops at the shorter list, so an extra e-mail or name is dropped; the earlier
            // count check keeps the two lists equal in length.
            var emailNamePairs = signersEmail.Zip(signersName, (email, name) => new RecipientInformation { Email = email, Name = name });

            var signers = emailNamePairs.Zip(order, (pair, ord) => new RecipientInformation { Email = pair.Email, Name = pair.Name, Order = ord });

            return signers;
        }

        private void FillWithZeros(ref List<int> order, int desiredLength)
        {
            // Builds a new list and repoints only the caller's local variable, so the order list
            // stored on the envelope information is left as it was.
            order = order.Concat(Enumerable.Repeat(0, desiredLength - order.Count)).ToList();
        }

        private List<CarbonCopy> CreateCarbonCopiesList(List<string> ccEmail, List<string> ccName)
        {
            var ccEmailFiltered = ccEmail.Where(x => !string.IsNullOrEmpty(x)).ToList();
            var ccNameFiltered = ccName.Where(x => !string.IsNullOrEmpty(x)).ToList();

            // Returning null rather than an empty list leaves CarbonCopies unset on the recipients
            // when nobody is copied.
            if (ccEmailFiltered.Count == 0)
                return null;

            var ccInformation = this.CreateCarbonCopyInformation(ccEmailFiltered, ccNameFiltered);

            var carbonCopies = new List<CarbonCopy>();
            foreach (var ccInfo in ccInformation)
            {
                carbonCopies.Add(CreateCarbonCopy(ccInfo));
            }

            return carbonCopies;
        }

        private IEnumerable<RecipientInformation> CreateCarbonCopyInformation(List<string> ccEmail, List<string> ccName)
        {
            return ccEmail.Zip(ccName, (email, name) => new RecipientInformation
            {
                Email = email,
                Name = name
            });
        }

        private CarbonCopy CreateCarbonCopy(RecipientInformation ccInfo)
        {
            _recipientId++;

            return new CarbonCopy
            {
                Email = ccInfo.Email,
                Name = ccInfo.Name,
                RecipientId = _recipientId.ToString(),
                RoutingOrder = "1"
            };
        }

        private string GetDocumentExtension(string filename)
        {
            int index = filename.LastIndexOf('.');

            // A dot as the last character counts as no extension. "report.PDF" gives "PDF"
            // (lowercased later), while "report." and "report" give an empty string.
            if (index != -1 && index < filename.Length - 1)
            {
                return filename.Substring(index + 1);
            }

            return string.Empty;
        }

        /// <summary>
        /// The values whose e-mail, at the same position, is given; values past the e-mails stay.
        /// </summary>
        private static List<T> WithGivenEmail<T>(List<T> values, List<string> emails)
        {
            // With values [a, b, c] and e-mails ["x", "", "y"], index 1 is dropped and [a, c] is
            // returned.
            return values.Where((x, i) => i >= emails.Count || !string.IsNullOrEmpty(emails[i])).ToList();
        }

        private void RemoveEmptyValues(EnvelopeInformation envelopeInformation)
        {
            // The original e-mail list is kept so names and orders can still be matched to it by
            // position after the e-mails themselves are filtered.
            var emails = envelopeInformation.SignersEmails;
            envelopeInformation.SignersEmails = emails.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Names are filtered twice: by their e-mail and then by their own blankness. With
            // e-mails ["a@x", "", "b@x"] and names ["A", "B", ""], this gives e-mails [a@x, b@x]
            // and names ["A"], and the count check later rejects the send.
            envelopeInformation.SignersNames = WithGivenEmail(envelopeInformation.SignersNames, emails).Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Orders are filtered only by e-mail, so each remaining order stays aligned with its
            // signer; for orders [1, 2, 3] the example above gives [1, 3].
            envelopeInformation.SignersOrder = WithGivenEmail(envelopeInformation.SignersOrder, emails);
            var ccEmails = envelopeInformation.CarbonCopyEmails;
            envelopeInformation.CarbonCopyEmails = ccEmails.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Carbon-copy names follow the same position-then-blank filtering as signer names.
            envelopeInformation.CarbonCopyNames = WithGivenEmail(envelopeInformation.CarbonCopyNames, ccEmails).Where(x => !string.IsNullOrEmpty(x)).ToList();
        }

        private void ValidateInconsistentInformation(EnvelopeInformation envelopeInformation)
        {
            // Carbon copies are checked before signers, so when both lists are mismatched the
            // carbon-copy error is the one reported.
            if (envelopeInformation.CarbonCopyEmails.Count != envelopeInformation.CarbonCopyNames.Count)
            {
                throw new FunctionalException(Resources.DifferentCountCarbonCopyEmailsAndNames);
            }

            if (envelopeInformation.SignersEmails.Count != envelopeInformation.SignersNames.Count)
            {
                throw new FunctionalException(Resources.DifferentCountSignerEmailsAndNames);
            }
        }

        private void ValidateRequiredInformationToSendEnvelope(EnvelopeInformation envelopeInformation)
        {
            // These counts are taken after blank entries are removed, so a list holding only empty
            // strings counts as empty.
            if (envelopeInformation.SignersEmails.Count == 0)
                throw new FunctionalException(Resources.EmptySigners);

            if (envelopeInformation.Documents.Count == 0)
                throw new FunctionalException(Resources.EmptyDocuments);

            if (string.IsNullOrEmpty(envelopeInformation.EmailSubject))
                throw new FunctionalException(string.Format(Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.DocuSignEmailSubject));
        }

        private void ValidateRequiredInformationToCancel(string envelopeId, string reasonToCancel)
        {
            this.ValidateEnvelopeId(envelopeId);

            if (string.IsNullOrEmpty(reasonToCancel))
                throw new FunctionalException(string.Format(Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.DocuSignReasonToCancel));
        }

        private void ValidateEnvelopeId(string envelopeId)
        {
            // An id that is not a GUID is rejected locally before any remote call is made.
            if (string.IsNullOrEmpty(envelopeId) || !Guid.TryParse(envelopeId, out _))
                throw new FunctionalException(string.Format(Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.DocuSignEnvelopeId));
        }
    }
}
