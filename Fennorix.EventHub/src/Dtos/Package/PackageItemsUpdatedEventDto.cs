using System;

namespace Fennorix.EventHub.Dtos.Package
{
    /// <summary>
    /// The items of one kind of a package's working copy changed.
    /// </summary>
    public class PackageItemsUpdatedEventDto
    {
        public PackageItemsUpdatedEventDto(Guid packageId, Guid tenantId, Item item)
        {
            PackageId = packageId;
            TenantId = tenantId;
            Item = item;
        }

        public Guid PackageId { get; set; }

        public Guid TenantId { get; set; }

        public Item Item { get; set; }
    }
}
