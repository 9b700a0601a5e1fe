using System;

namespace Fennorix.EventHub.Dtos.TemplateVersion
{
    /// <summary>
    /// The scopes of the steps of a version's working copy changed.
    /// </summary>
    public class StepsScopesUpdatedEventDto
    {
        public StepsScopesUpdatedEventDto(Guid packageId, Guid tenantId)
        {
            PackageId = packageId;
            TenantId = tenantId;
        }

        public Guid PackageId { get; set; }

        public Guid TenantId { get; set; }
    }
}
