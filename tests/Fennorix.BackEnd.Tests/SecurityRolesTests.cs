/*
 * Checks through the shared Host collection that a tenant's security role adapter lists roles
 * created through it. The RunningHost parameter only makes xUnit start the shared host before the
 * test. Names and ids are random, so rows left by earlier runs do not collide. Only containment is
 * asserted, never a count.
 */
using System;
using System.Linq;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The role adapter's list of every role of the tenant.
    /// </summary>
    [Collection("Host")]
    public class SecurityRolesTests
    {
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        public SecurityRolesTests(RunningHost host)
        {
        }

        [Fact]
        public void EveryRoleOfTheTableIsListed()
        {
            var adapter = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
            var first = new SecurityRole(Guid.NewGuid()) { Name = "Clerks " + Guid.NewGuid().ToString("N"), IsEnabled = true };
            var second = new SecurityRole(Guid.NewGuid()) { Name = "Buyers " + Guid.NewGuid().ToString("N"), IsEnabled = true };
            // Both roles are created in one context, which is disposed before GetRoles reads them
            // back.
            using (var context = new DataAccessContext())
            {
                adapter.Create(first, context);
                adapter.Create(second, context);
            }

            var ids = adapter.GetRoles().Select(role => role.Id).ToList();
            Assert.Contains(first.Id, ids);
            Assert.Contains(second.Id, ids);
        }
    }
}
