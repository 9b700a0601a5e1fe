using System;
using System.Linq;
using System.Threading.Tasks;
using Google;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Microsoft.IdentityModel.Tokens;
using Fennorix.Integrations.Common;
using Fennorix.Integrations.Google.Calendar.Events;
using Fennorix.Integrations.Google.CommandDependencies.Events;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;

namespace Fennorix.Integrations.Google.Calendar
{
    /// <summary>
    /// Updates an event by reading its current state, overwriting fields from the command, and
    /// sending the whole event back. The response carries the event id the update call returns.
    /// </summary>
    public class UpdateEventHandler : IGoogleCommandHandler<UpdateEventCommand, UpdateEventResponse>
    {
        private readonly IGoogleClient _googleClient;
        private readonly GoogleCommandValidator _googleCommandValidator;

        /// <summary>
        /// Initializes a new instance of the UpdateEventHandler class
        /// </summary>
        public UpdateEventHandler()
        {
            _googleClient = new GoogleClient();
            _googleCommandValidator = new GoogleCommandValidator();
        }
        
        /// <summary>
        /// Initializes a new instance of the UpdateEventHandler class
        /// </summary>
        /// <param name="googleClient">The Google client.</param>
        public UpdateEventHandler(IGoogleClient googleClient)
        {
            _googleClient = googleClient;
            _googleCommandValidator = new GoogleCommandValidator();
        }
        
        /// <summary>
        /// Handles the execution of the UpdateEventCommand.
        /// </summary>
        /// <param name="command">The command to handle.</param>
        /// <returns>The response from the command execution.</returns>
        public UpdateEventResponse Handle(UpdateEventCommand command)
        {
            // Blocks on the async update on the thread pool, so Handle stays synchronous. Any
            // fault comes back wrapped in an AggregateException.
            return Task.Run(async () => await UpdateEventAsync(command)).Result;
        }
    
        /// <summary>
        /// Updates an event in the Google Calendar asynchronously.
        /// </summary>
        /// <param name="command">The UpdateEventCommand containing the details of the event to be updated.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the UpdateEventResponse.</returns>
        private async Task<UpdateEventResponse> UpdateEventAsync(UpdateEventCommand command)
        {
            try
            {
                _googleCommandValidator.Validate(command);
                _googleCommandValidator.ThrowErrorsIfExist();
                var connectionAttributes = command.GetConnectionAttributes();
                // An empty or null CalendarId falls back to OrganizerEmail, the same calendar choice as
                // create, so an event is found only where it was created. The same id is used for both
                // the read and the update.
                var calendarId = string.IsNullOrEmpty(command.CalendarId) ? command.OrganizerEmail : command.CalendarId;
                
                using var client = _googleClient.CreateCalendarClient(connectionAttributes);
                
                Event existingEvent;
                // Any failure while reading the event becomes a FunctionalException, separate from
                // the technical errors of the update itself.
                try
                {
                    existingEvent = await _googleClient.GetEventAsync(client, calendarId, command.EventId);
                }
                catch(Exception ex) 
                {
                    // The outer catch for Exception below wraps this FunctionalException into a
                    // TechnicalException, keeping it as the inner exception.
                    throw new FunctionalException(Resources.GoogleErrorObtainingEventForUpdate, ex);
                }

                // Fetching a missing event usually throws a GoogleApiException, which becomes the
                // functional error above before this check is reached.
                if (existingEvent == null)
                {
                    // This functional error is caught by the general handler below and wrapped
                    // as a technical error.
                    throw new FunctionalException(Resources.EventIdNotFound);
                }
                // Changes existingEvent in place, so fields the command does not set, such as the event
                // id, are kept for the update. The same object is then sent as the update body,
                // so this must run after the read and before the update.
                RequestBuilder.GenerateRequestBody(existingEvent, command);

                var result = await _googleClient.UpdateEventAsync(client, existingEvent, calendarId);
                
                // Only the id of the updated event is returned; the other fields of the result are
                // dropped.
                return new UpdateEventResponse(result.Id);
            }
            catch (IntegrationAggregateException)
            {
                // This catch must stay ahead of the general catch so that validation errors are
                // rethrown unchanged.
                throw;
            }
            catch (GoogleApiException)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }
    }
}
