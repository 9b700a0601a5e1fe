/*
 * Gives blocking entry points for creating a sign process, downloading the signed document,
 * reading a process's status and deleting a process. Each public method waits on an async worker
 * started with Task.Run, and each worker checks its input, calls the one shared client, then
 * checks the reply. A FunctionalException passes through unchanged, and any other exception is
 * wrapped in a TechnicalException that carries a resource message. A missing process surfaces as a
 * FunctionalException from GetDocument but as a NotFound status from GetSignProcessStatus.
 * CreateSignProcess validates and then normalizes the caller's input before the remote call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Qframework.Common.Exceptions;
using Fennorix.Integrations.Services.TuID;
using Fennorix.Integrations.Properties;
using Fennorix.Integrations.TuID.Exceptions;
using Fennorix.Integrations.TuID.DTOs;
using System.Net.Http.Headers;
using System.Collections.Concurrent;

namespace Fennorix.Integrations.TuID
{
    /// <summary>
    /// Provides methods to interact with the TuID service for digital signatures.
    /// </summary>
    public class TuIDConnector
    {
        /// <summary>
        /// Set once in the constructor and shared by every operation, so all calls use the same
        /// host, key and auth server.
        /// </summary>
        private readonly ITuIDClient _tuIDClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="TuIDConnector"/> class.
        /// </summary>
        /// <param name="host">The base URL of the service.</param>
        /// <param name="apiKey">The authentication key for the service.</param>
        /// <param name="authServerName">The authentication server name (required).</param>
        public TuIDConnector(string host, string apiKey, string authServerName)
        {
            // Only builds the concrete client from the three settings; no argument is checked at
            // this point.
            _tuIDClient = new TuIDClient(host, apiKey, authServerName);
        }

        #region CreateSignProcess

        /// <summary>
        /// Creates a digital signature process.
        /// </summary>
        /// <param name="input">The input parameters for creating the signature process.</param>
        /// <returns>The created signature process document response.</returns>
        public CreateSignProcessDocumentResponseDTO CreateSignProcess(CreateSignProcessDTO input)
        {
            // The checks and the async call share one try, so a validation failure and a remote
            // failure are sorted by the same catch clauses.
            try
            {
                // An empty or null document is rejected before any network call is made.
                ValidateDocument(input.Document);
                // Validation runs before sanitizing, so only values that have already passed reach
                // the normalizing step.
                ValidateAdvanceParameters(input);
                // This changes the caller's object: a Page such as " LAST " is stored back as
                // "last".
                SanitizeAdvanceParameters(input);

                // Blocks the caller on the async call. Task.Run keeps the async work and its
                // continuations off the captured context.
                var response = Task.Run(() => CreateSignProcessForSingleDocument(input)).GetAwaiter().GetResult();
                // GetAwaiter().GetResult() rethrows the original exception rather than an
                // AggregateException, which lets a FunctionalException from the worker reach its
                // catch clause directly.
                return response;
            }
            catch (FunctionalException)
            {
                // Rule violations and unusable replies keep their own type and message for the
                // caller.
                throw;
            }
            catch (Exception ex)
            {
                // Everything else, including network or deserialization errors, is reported as a
                // technical failure with the original exception kept as inner.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }

        /// <summary>
        /// Creates a sign process for a single document, maintaining DTO compatibility.
        /// </summary>
        /// <param name="input">The creation parameters.</param>
        /// <returns>A document-centric response containing Id, ProcessType, Tasks (with single Pending) and Document.</returns>
        private async Task<CreateSignProcessDocumentResponseDTO> CreateSignProcessForSingleDocument(CreateSignProcessDTO input)
        {
            // The reply is validated before mapping, so the FirstOrDefault calls below always find
            // an element.
            var response = await _tuIDClient.CreateSignProcess(input);
            ValidateSignProcessResponse(response);

            // The reply is reduced to one document: only the first pending task and the first
            // document are kept. For example, with two pending tasks and three documents, the
            // result holds task 1 and document 1 and drops the rest.
            var result = new CreateSignProcessDocumentResponseDTO
            {
                ProcessType = response.ProcessType,
                Id = response.Id,
                Self = response.Self,
                Tasks = new TaskForSignleDocumentDTO
                {
                    Pending = response.Tasks?.Pending?.FirstOrDefault()
                },
                Document = response.Documents?.FirstOrDefault(),
            };

            // Tasks is a new single-task wrapper built from the first pending entry, not the
            // reply's own task list.
            return result;
        }

        /// <summary>
        /// Pending tasks are checked before documents, so a reply missing both reports the
        /// empty-pending-tasks message.
        /// </summary>
        private void ValidateSignProcessResponse(CreateSignProcessResponseDTO response)
        {
            ValidatePendingTasks(response);
            ValidateDocuments(response);
        }

        private void ValidatePendingTasks(CreateSignProcessResponseDTO response)
        {
            // A null reply, a missing Tasks or Pending, and an empty Pending list all give the
            // same message.
            if (response == null || response.Tasks?.Pending == null || response.Tasks.Pending.Count == 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.EmptyPendingTasksMessage);
            }
        }

        private void ValidateDocuments(CreateSignProcessResponseDTO response)
        {
            // A null reply also lands here, although the pending-task check before it would
            // already have thrown.
            if (response == null || response.Documents == null || response.Documents.Count == 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.EmptyDocumentsInResponseMessage);
            }
        }

        /// <summary>
        /// Only null or zero length is rejected; the bytes themselves are not inspected.
        /// </summary>
        private void ValidateDocument(byte[] document)
        {
            // For example, new byte[0] throws DocumentWithoutContentMessage, while any array with
            // at least one byte passes.
            if (document == null || document.Length == 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.DocumentWithoutContentMessage);
            }
        }

        /// <summary>
        /// Every parameter is optional: a null value or blank string skips its check. Positions may
        /// be zero, but width, height and font size must be strictly positive.
        /// </summary>
        private void ValidateAdvanceParameters(CreateSignProcessDTO input)
        {
            // X = 0 passes and X = -1 throws. The checks run in order, so the first bad value
            // decides the message.
            if (input.SignatureXPosition.HasValue && input.SignatureXPosition.Value < 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidSignatureXMessage);
            }

            if (input.SignatureYPosition.HasValue && input.SignatureYPosition.Value < 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidSignatureYMessage);
            }

            // Width must exceed zero; Width = 0 is rejected even though position 0 is allowed.
            if (input.SignatureWidth.HasValue && input.SignatureWidth.Value <= 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidSignatureWidthMessage);
            }

            if (input.SignatureHeight.HasValue && input.SignatureHeight.Value <= 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidSignatureHeightMessage);
            }

            // Page is compared trimmed and lower-cased, so " Last " and "LAST" count as "last".
            // Any text that int.TryParse accepts, such as "3", also passes, while "first" throws
            // InvalidPageMessage.
            if (!string.IsNullOrWhiteSpace(input.Page))
            {
                var normalized = input.Page.Trim().ToLower();
                // The parsed number is thrown away; only whether it parses counts.
                var isValid = normalized == "last" || int.TryParse(normalized, out _);
                if (!isValid)
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidPageMessage);
                }
            }

            if (input.FontSize.HasValue && input.FontSize.Value <= 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidFontSizeMessage);
            }

            // The style is compared without regard to case or surrounding spaces, so " Bold "
            // passes; unlike Page, the stored value is left unchanged.
            if (!string.IsNullOrWhiteSpace(input.FontStyle))
            {
                var normalized = input.FontStyle.Trim().ToLower();
                if (normalized != "normal" && normalized != "bold" && normalized != "italic")
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.InvalidStyleMessage);
                }
            }
        }

        /// <summary>
        /// Only the "last" keyword is rewritten; a numeric page is left exactly as the caller gave
        /// it, surrounding spaces included.
        /// </summary>
        private void SanitizeAdvanceParameters(CreateSignProcessDTO input)
        {
            // The null check is needed because this runs even when Page was never set, and a blank
            // Page skips validation.
            if (input.Page != null && input.Page.ToLower().Trim() == "last")
            {
                // Stores the canonical lower-case keyword, so " Last " becomes "last".
                input.Page = "last";
            }
        }
        #endregion

        #region GetDocument

        /// <summary>
        /// Retrieves a document by its process ID.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        /// <returns>The document response.</returns>
        public GetDocumentResponseDTO GetDocument(GetDocumentDTO input)
        {
            // .Result wraps any exception from the worker in an AggregateException, so the caller
            // finds the FunctionalException or TechnicalException as its inner exception.
            return Task.Run(() => GetDocumentAsync(input)).Result;
        }

        /// <summary>
        /// Asynchronously retrieves a document by its process ID.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        /// <returns>The document response.</returns>
        internal async Task<GetDocumentResponseDTO> GetDocumentAsync(GetDocumentDTO input)
        {
            try
            {
                // Both a null input and an empty id give the same message, before any remote call.
                if (input == null || string.IsNullOrEmpty(input.SignProcessId))
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.EmptySignProcessIdMessage);
                }

                // The process is read first because the document id comes from the process's own
                // document list.
                var signProcessResponse = await _tuIDClient.GetSignProcessAsync(input.SignProcessId);
                // Resolves to the GetSignProcessResponseDTO overload, which checks signing status
                // rather than pending tasks.
                ValidateSignProcessResponse(signProcessResponse);

                // Only the first document's id is used; a missing or empty id is turned into a
                // FunctionalException here.
                var documentId = ValidateAndGetDocumentId(signProcessResponse.Documents?.FirstOrDefault()?.Id);
                // A second remote call fetches the document by the id found above.
                var document = await _tuIDClient.GetDocumentAsync(documentId);

                return document;
            }
            catch (FunctionalException)
            {
                throw;
            }
            catch (ProcessNotFoundException ex)
            {
                // Turns a missing process into a functional error carrying the original message
                // instead of a technical failure.
                throw new FunctionalException(ex.Message);
            }
            catch (Exception ex)
            {
                // The ProcessNotFoundException clause sits before this one, so that case never
                // reaches the technical wrapper.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }

        /// <summary>
        /// Downloading is allowed only for finished processes that list at least one document.
        /// </summary>
        private void ValidateSignProcessResponse(GetSignProcessResponseDTO signProcessResponse)
        {
            // The comparison is exact and case-sensitive: "finished" passes, while "Finished", any
            // other status, or a missing Result throws DocumentNotSignedMessage.
            if (signProcessResponse.Result?.Status != "finished")
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.DocumentNotSignedMessage);
            }

            // This runs only after the status check, so an unfinished process with no documents
            // reports not-signed rather than empty documents.
            if (signProcessResponse.Documents == null || signProcessResponse.Documents.Count == 0)
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.EmptyDocumentsInResponseMessage);
            }
        }

        /// <summary>
        /// Returns the id unchanged when it has text; a null or empty id throws instead of
        /// returning.
        /// </summary>
        private string ValidateAndGetDocumentId(string documentId)
        {
            return string.IsNullOrEmpty(documentId)
                ? throw new FunctionalException(TuIDErrorCodesAndMessages.EmptyDocumentIdMessage)
                : documentId;
        }

        #endregion

        #region GetSignProcessStatus

        /// <summary>
        /// Retrieves the status of a signature process.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        /// <returns>The signature process status response.</returns>
        public GetSignProcessStatusResponseDTO GetSignProcessStatus(GetSignProcessStatusDTO input)
        {
            // As in GetDocument, reading .Result wraps exceptions from the worker in an
            // AggregateException.
            return Task.Run(() => GetSignProcessStatusAsync(input)).Result;
        }

        /// <summary>
        /// Asynchronously retrieves the status of a signature process.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        /// <returns>The signature process status response.</returns>
        internal async Task<GetSignProcessStatusResponseDTO> GetSignProcessStatusAsync(GetSignProcessStatusDTO input)
        {
            try
            {
                // Only the id is checked here, not the input itself.
                if (string.IsNullOrEmpty(input.SignProcessId))
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.EmptySignProcessIdMessage);
                }
                // No reply validation runs here, because an unfinished process is a normal answer
                // for a status query.
                var signProcessResponse = await _tuIDClient.GetSignProcessAsync(input.SignProcessId);

                // Status is two-way: the exact text "finished" maps to Signed, and anything else,
                // including a null Result, maps to Pending.
                var response = new GetSignProcessStatusResponseDTO
                {
                    Status = signProcessResponse.Result?.Status == "finished" ? SingProcessStatusDTO.Signed : SingProcessStatusDTO.Pending
                };

                return response;
            }
            catch (FunctionalException)
            {
                throw;
            }
            catch (ProcessNotFoundException)
            {
                // A missing process is returned as a NotFound status instead of being thrown, so
                // callers can poll for status without handling an exception.
                var response = new GetSignProcessStatusResponseDTO
                {
                    Status = SingProcessStatusDTO.NotFound
                };

                return response;
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }
        #endregion

        #region DeleteSignProcess

        /// <summary>
        /// Deletes a signature process.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        public void DeleteSignProcess(DeleteSignProcessDTO input)
        {
            // The inner GetAwaiter().GetResult() blocks a pool thread until the delete completes,
            // and Wait() blocks the caller; any exception reaches the caller wrapped in an
            // AggregateException.
            Task.Run(() => DeleteSignProcessAsync(input).GetAwaiter().GetResult()).Wait();
        }

        /// <summary>
        /// Asynchronously deletes a signature process.
        /// </summary>
        /// <param name="input">The input parameters containing the process ID.</param>
        internal async Task DeleteSignProcessAsync(DeleteSignProcessDTO input)
        {
            try
            {
                // Both a null input and an empty id are rejected before the client is called.
                if (input == null || string.IsNullOrEmpty(input.SignProcessId))
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.EmptySignProcessIdMessage);
                }

                // Nothing is returned; success is simply the absence of an exception.
                await _tuIDClient.DeleteSignProcessAsync(input.SignProcessId);
            }
            catch (FunctionalException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // There is no separate ProcessNotFoundException clause here, so a missing process
                // ends up in this generic technical wrapper.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }
        #endregion
    }
}
