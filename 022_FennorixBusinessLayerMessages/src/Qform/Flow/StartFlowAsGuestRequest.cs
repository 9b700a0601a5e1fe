/*
 * A start-flow request for guests that adds a tenant identifier and exposes the inherited
 * VersionId as RequestedItemId.
 */
using System;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Qform.Flow
{
    public class StartFlowAsGuestRequest : StartFlowRequest, IGuestPackageRequest, IGuestRequest
    {
        public System.Guid TenantId { get; set; }

        public Guid RequestedItemId => VersionId;
    }
}
