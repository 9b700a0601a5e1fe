/*
 * FlowStepId, FlowStepToId and FlowId, plus an optional confirmation message for the user.
 */
namespace Fennorix.Task.Angular.Site.Domain.Tasks;
public class TaskResponseResult
{
    public Guid FlowStepId { get; set; }
    public Guid FlowStepToId { get; set; }
    public Guid FlowId { get; set; }
    public string? ConfirmationMessageToUser { get; set; }
}
