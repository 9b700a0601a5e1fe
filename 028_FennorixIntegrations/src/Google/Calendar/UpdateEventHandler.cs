namespace Fennorix.Integrations.Google.Calendar
{
    using global::Fennorix.Integrations.Common;
    using global::Fennorix.Integrations.Google.Calendar.Events;
    using global::Fennorix.Integrations.Properties;
    using global::Qframework.Common.Exceptions;
    using global::Google;
    using global::Google.Apis.Calendar.v3.Data;
    using Microsoft.IdentityModel.Tokens;
    using System;
    using System.Threading.Tasks;

    public class UpdateEventHandler : IGoogleCommandHandler<UpdateEventCommand, UpdateEventResponse>
    {
        private readonly IGoogleClient _googleClient;
        private readonly GoogleCommandValidator _googleCommandValidator;

        public UpdateEventHandler()
        {
            _googleClient = new GoogleClient();
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public UpdateEventHandler(IGoogleClient googleClient)
        {
            _googleClient = googleClient;
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public UpdateEventResponse Handle(UpdateEventCommand command)
        {
            return Task.Run(async () => await UpdateEventAsync(command)).Result;
        }

        async Task<UpdateEventResponse> UpdateEventAsync(UpdateEventCommand command)
        {
            try
            {
                _googleCommandValidator.Validate(command);
                _googleCommandValidator.ThrowErrorsIfExist();
                var connectionAttributes = command.GetConnectionAttributes();
                using (var client = _googleClient.CreateCalendarClient(connectionAttributes))
                {
                    // Uses the same calendar choice as create, so an event is found only where it
                    // was created.
                    var calendarId = command.CalendarId.IsNullOrEmpty() ? command.OrganizerEmail : command.CalendarId;
                    var existingEvent = await _googleClient.GetEventAsync(client, calendarId, command.EventId);

                    // Fetching a missing event usually throws a GoogleApiException, which becomes
                    // a technical error before this check is reached.
                    if(existingEvent == null)
                    {
                        // This functional error is caught by the general handler below and wrapped
                        // as a technical error.
                        throw new FunctionalException(Resources.EventIdNotFound);
                    }
                    // Changes the fetched event in place, so fields the command does not set, such
                    // as the event id, are kept for the update.
                    RequestBuilder.GenerateRequestBody(existingEvent, command);

                    var uptadedEvent = await _googleClient.UpdateEventAsync(client, existingEvent, calendarId);
                    return new UpdateEventResponse(uptadedEvent.Id);
                }
            }
            catch (IntegrationAggregateException)
            {
                throw;
            }
            catch (GoogleApiException e)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage);
            }
            catch (Exception e)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, e);
            }
        }
    }
}
