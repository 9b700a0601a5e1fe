/*
 * Two confirmation message kinds with implicit values: FlowStarted is 0, TaskResponded is 1.
 */
namespace Fennorix.Web.Mvc.Models
{
    public enum ConfirmationMessageType
    {
        FlowStarted,
        TaskResponded,
    }
}
