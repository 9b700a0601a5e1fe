/*
 * Holds a tenant id and an optional display name; the constructors set neither, the id only, or
 * both.
 */
using System;
using Qframework.Common.Multitenancy;

namespace Fennorix.Mvc.Multitenancy
{
    public class SimpleTenantViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public SimpleTenantViewModel()
        {
        }

        public SimpleTenantViewModel(Guid tenantId)
        {
            Id = tenantId;
        }

        public SimpleTenantViewModel(Guid tenantId, string name)
        {
            Id = tenantId;
            Name = name;
        }
    }
}
