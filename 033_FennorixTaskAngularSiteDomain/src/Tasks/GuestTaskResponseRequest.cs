/*
 * A task response request with an optional token and email plus a tenant id.
 */
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;

namespace Fennorix.Task.Angular.Site.Domain.Tasks;
public class GuestTaskResponseRequest : TaskResponseRequest
{
    public string? Token { get; set; }
    public string? Email { get; set; }
    public Guid TenantId { get; set; }
    /// <summary>
    /// A read-only alias of FlowId that has no setter, so set FlowId to change it.
    /// </summary>
    public Guid RequestedItemId { get { return FlowId; } }
}
