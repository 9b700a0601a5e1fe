/*
 * Wraps the update-event result as a single string in GoogleCommandResponse.
 */
namespace Fennorix.Integrations.Google.Calendar.Events
{
    public class UpdateEventResponse : GoogleCommandResponse<string>
    {
        public UpdateEventResponse(string value) : base(value)
        {
        }
    }
}
