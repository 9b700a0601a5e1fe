/*
 * Lists the responses a task offers, plus a response key; both start empty, not null, on
 * construction.
 */
namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    public class ResponsesConfigurationResponse
    {
        public ResponsesConfigurationResponse()
        {
        }

        public System.Collections.Generic.List<TaskResponseResponse> Responses { get; set; } = new System.Collections.Generic.List<TaskResponseResponse>();


        public string ResponseKey { get; set; } = string.Empty;
    }
}
