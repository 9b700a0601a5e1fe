/*
 * Wraps the delete-event result as a single string in GoogleCommandResponse.
 */
namespace Fennorix.Integrations.Google.Calendar.Events
{
    public class DeleteEventResponse : GoogleCommandResponse<string>
    {
        public DeleteEventResponse(string value) : base(value)
        {
        }
    }
}
