/*
 * Wraps the create-event result as a single string in GoogleCommandResponse.
 */
namespace Fennorix.Integrations.Google.Calendar.Events
{
    public class CreateEventResponse : GoogleCommandResponse<string>
    {
        public CreateEventResponse(string value) : base(value)
        {
        }
    }
}
