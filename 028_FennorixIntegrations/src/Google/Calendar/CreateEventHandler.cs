/*
 * Creates a Google Calendar event from a CreateEventCommand and returns the new event's id. The
 * handler validates the command first, then builds a Calendar service from the command's
 * connection attributes. RequestBuilder turns the command into an Event body, and the client
 * inserts it. Validation failures reach the caller unchanged, while every other failure becomes a
 * TechnicalException.
 */
namespace Fennorix.Integrations.Google.Calendar
{
    using global::Fennorix.Integrations.Common;
    using global::Fennorix.Integrations.Google.Calendar.Events;
    using global::Fennorix.Integrations.Properties;
    using global::Qframework.Common.Exceptions;
    using global::Google;
    using global::Google.Apis.Calendar.v3.Data;
    using global::Microsoft.IdentityModel.Tokens;
    using System;
    using System.Threading.Tasks;

    public class CreateEventHandler : IGoogleCommandHandler<CreateEventCommand, CreateEventResponse>
    {
        private readonly IGoogleClient _googleClient;
        private readonly GoogleCommandValidator _googleCommandValidator;

        public CreateEventHandler()
        {
            _googleClient = new GoogleClient();
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public CreateEventHandler(IGoogleClient googleClient)
        {
            _googleClient = googleClient;
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public CreateEventResponse Handle(CreateEventCommand command)
        {        
            // Runs the async work on the thread pool and blocks for it. Reading .Result wraps any
            // thrown exception in an AggregateException, so callers see the validation or
            // technical exception as its inner exception.
            return Task.Run(async () => await CreateEventAsync(command)).Result;         
        }

        async Task<CreateEventResponse> CreateEventAsync(CreateEventCommand command)
        {
            try
            {
                // Validate only collects errors in the validator, and ThrowErrorsIfExist then
                // throws them all at once. The collection must come first, so no client or request
                // is made for an invalid command.
                this._googleCommandValidator.Validate(command);
                _googleCommandValidator.ThrowErrorsIfExist();
                var connectionAttributes = command.GetConnectionAttributes();
                // The using block disposes the CalendarService when the block ends, whether the
                // call succeeds or throws.
                using (var client = _googleClient.CreateCalendarClient(connectionAttributes))
                {
                    // An empty or null CalendarId falls back to the organizer's email, which
                    // serves as that user's primary calendar id.
                    var calendarId = command.CalendarId.IsNullOrEmpty() ? command.OrganizerEmail : command.CalendarId;
                    var requestBody = RequestBuilder.GenerateRequestBody(command);
                    var createdEvent = await _googleClient.CreateEventAsync(client, requestBody, calendarId);
                    return new CreateEventResponse(createdEvent.Id);
                }
            }catch(IntegrationAggregateException)
            {
                throw;
            }catch(GoogleApiException e)
            {
                // An API error becomes a TechnicalException that carries only the resource
                // message. Unlike the general case below, the caught exception is not attached as
                // the inner exception.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage);
            }
            catch (Exception e)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, e);
            }
        }
    }
}
