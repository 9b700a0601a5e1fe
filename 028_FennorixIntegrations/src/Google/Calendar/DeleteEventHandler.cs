namespace Fennorix.Integrations.Google.Calendar
{
    using global::Fennorix.Integrations.Common;
    using global::Fennorix.Integrations.Google.Calendar.Events;
    using global::Fennorix.Integrations.Properties;
    using global::Qframework.Common.Exceptions;
    using global::Google;
    using Microsoft.IdentityModel.Tokens;
    using System;
    using System.Threading.Tasks;

    public class DeleteEventHandler : IGoogleCommandHandler<DeleteEventCommand, DeleteEventResponse>
    {
        private readonly IGoogleClient _googleClient;
        private readonly GoogleCommandValidator _googleCommandValidator;

        public DeleteEventHandler()
        {
            _googleClient = new GoogleClient();
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public DeleteEventHandler(IGoogleClient googleClient)
        {
            _googleClient = googleClient;
            _googleCommandValidator = new GoogleCommandValidator();
        }

        public DeleteEventResponse Handle(DeleteEventCommand command)
        {
            return Task.Run(async () => await DeleteEventAsync(command)).Result;
        }

        /// <summary>
        /// Delete needs no fetch first; the id is sent as given.
        /// </summary>
        async Task<DeleteEventResponse> DeleteEventAsync(DeleteEventCommand command)
        {
            try
            {
                this._googleCommandValidator.Validate(command);
                _googleCommandValidator.ThrowErrorsIfExist();
                var connectionAttributes = command.GetConnectionAttributes();
                using (var client = _googleClient.CreateCalendarClient(connectionAttributes))
                {
                    var calendarId = command.CalendarId.IsNullOrEmpty() ? command.OrganizerEmail : command.CalendarId;
                    // The API reply text is ignored; reaching this line counts as success.
                    await _googleClient.DeleteEventAsync(client, calendarId, command.EventId);
                    // Always true; a failed delete ends in an exception, never false.
                    return new DeleteEventResponse(true);
                }
            }catch(IntegrationAggregateException)
            {
                throw;
            }catch(GoogleApiException e)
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
