using System;
using System.Linq;
using System.Threading.Tasks;
using Google;
using Google.Apis.Calendar.v3;
using Microsoft.IdentityModel.Tokens;
using Fennorix.Integrations.Common;
using Fennorix.Integrations.Google.Calendar.Events;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;

namespace Fennorix.Integrations.Google.Calendar
{
    /// <summary>
    /// Deletes a calendar event through IGoogleClient. Every failure except
    /// IntegrationAggregateException reaches the caller as a TechnicalException with a fixed
    /// resource message.
    /// </summary>
    public class DeleteEventHandler : IGoogleCommandHandler<DeleteEventCommand, DeleteEventResponse>
    {
        private readonly IGoogleClient _googleClient;
        private readonly GoogleCommandValidator _googleCommandValidator;

        /// <summary>
        /// Constructor for the DeleteEventHandler class.
        /// </summary>
        public DeleteEventHandler()
        {
            // The parameterless constructor builds a concrete GoogleClient. Tests pass their own
            // IGoogleClient through the other constructor instead.
            _googleClient = new GoogleClient();
            _googleCommandValidator = new GoogleCommandValidator();
        }

        /// <summary>
        /// Constructor for the DeleteEventHandler class.
        /// </summary>
        /// <param name="googleClient">The Google client.</param>
        public DeleteEventHandler(IGoogleClient googleClient)
        {
            _googleClient = googleClient;
            _googleCommandValidator = new GoogleCommandValidator();
        }

        /// <summary>
        /// Handles the execution of the DeleteEventCommand.
        /// </summary>
        /// <param name="command">The command to handle.</param>
        /// <returns>The response from the command execution.</returns>
        public DeleteEventResponse Handle(DeleteEventCommand command)
        {
            // Runs the async path on the thread pool and blocks on Result, so Handle stays
            // synchronous for IGoogleCommandHandler. Any fault comes back wrapped in an
            // AggregateException.
            return Task.Run(async () => await DeleteEventAsync(command)).Result;
        }
        /// <summary>
        /// Deletes a Google Calendar event asynchronously. Delete needs no fetch first; the id is sent as given.
        /// </summary>
        /// <param name="command">The command containing the necessary information for deletion.</param>
        /// <returns>A DeleteEventResponse indicating the result of the deletion.</returns>
        private async Task<DeleteEventResponse> DeleteEventAsync(DeleteEventCommand command)
        {
            try
            {
                _googleCommandValidator.Validate(command);
                // Throws before any client is created, so a command that fails validation never
                // reaches the Calendar API.
                _googleCommandValidator.ThrowErrorsIfExist();
                var connectionAttributes = command.GetConnectionAttributes();
                // The CalendarService is disposed when the method exits, including when the delete
                // throws.
                using var client = _googleClient.CreateCalendarClient(connectionAttributes);
                var calendarId = string.IsNullOrEmpty(command.CalendarId) ? command.OrganizerEmail : command.CalendarId;

                var result = await _googleClient.DeleteEventAsync(client, calendarId, command.EventId);
                // A failed delete ends in an exception; the API's reply text is the response.
                return new DeleteEventResponse(result);
            }
            catch (IntegrationAggregateException)
            {
                // This catch must come before the general Exception catch so that validation
                // errors pass through unwrapped.
                throw;
            }
            catch (GoogleApiException)
            {
                // The GoogleApiException is dropped here; only the generic message reaches the
                // caller, with no inner exception.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }
    }
}
