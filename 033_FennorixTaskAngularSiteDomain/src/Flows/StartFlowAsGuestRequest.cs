/*
 * A start-flow request with a tenant id and a requested item id added. The copy constructor takes
 * the shared fields from an existing request and the two ids from its arguments.
 */
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.Domain.Flows;

public class StartFlowAsGuestRequest : StartFlowRequest
{
    public Guid TenantId { get; set; }
    public Guid RequestedItemId { get; set; }

    public StartFlowAsGuestRequest()
    {
    }

    public StartFlowAsGuestRequest(StartFlowRequest startFlowRequest, Guid tenantId, Guid requestedItemId)
    {
        VersionId = startFlowRequest.VersionId;
        FlowName = startFlowRequest.FlowName;
        FlowDescription = startFlowRequest.FlowDescription;
        // These lists are assigned by reference, so this request and the source share the same
        // data, role and attachment lists.
        DataIdsWithValues = startFlowRequest.DataIdsWithValues;
        Roles = startFlowRequest.Roles;
        Attachments = startFlowRequest.Attachments;
        Comment = startFlowRequest.Comment;
        TenantId = tenantId;
        RequestedItemId = requestedItemId;
    }
}
