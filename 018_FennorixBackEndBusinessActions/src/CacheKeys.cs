/*
 * Builds the string keys for cached per-tenant data. Each method gets its own format template from
 * d.kj and fills the template's placeholders with string.Format. The methods share no state, so
 * the same arguments always give the same key.
 */
using System;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.DataSource;
using Qframework.Common;
using d = Fennorix.Common.Infuscation.dStrings;

namespace Fennorix.BackEnd.BusinessActions
{
    public static class CacheKeys
    {
        /// <summary>
        /// Arguments go into the template in parameter order. The PackageOperation value is
        /// formatted with its ToString, so different operations on the same package and user give
        /// different keys.
        /// </summary>
        public static string ForPackageChildVersionsRestrictedByPermission(Guid packageId, Guid userId, PackageOperation operation, Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690274);
            return string.Format(cacheKeyTemplate, packageId, userId, operation, tenantId);
        }

        public static string ForSystemParameters(Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690339);
            return string.Format(cacheKeyTemplate, tenantId);
        }


        /// <summary>
        /// The arguments go in tenant first and package last, not in parameter order, so {0}
        /// receives tenantId and {2} receives packageId.
        /// </summary>
        public static string ForMyPackageSecurityDescriptorModel(Guid packageId, Guid userId, Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690310);
            return string.Format(cacheKeyTemplate, tenantId, userId, packageId);
        }

        /// <summary>
        /// The request is not placed in the key itself. SerializationUtility.ObjectToHash reduces
        /// it to a hash, so within one tenant, requests with the same hash share one cached entry.
        /// </summary>
        public static string ForDataSourceItemDescription(DataSourceItemDescriptionRequest request, Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690160);
            string hash = SerializationUtility.ObjectToHash(request);
            return string.Format(cacheKeyTemplate, tenantId, hash);
        }

        public static string ForSubstituted(Guid userId, Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690215);
            return string.Format(cacheKeyTemplate, tenantId, userId);
        }

        public static string ForUserSubstitutedMembers(Guid userId, Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690232);
            return string.Format(cacheKeyTemplate, tenantId, userId);
        }

        /// <summary>
        /// The licensing keys below take only the tenant, so one cached value serves every user of
        /// that tenant.
        /// </summary>
        public static string ForTenantLicensingType(Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690016);
            return string.Format(cacheKeyTemplate, tenantId);
        }

        public static string ForLicenseUserCount(Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690040);
            return string.Format(cacheKeyTemplate, tenantId);
        }

        public static string ForLicenseStorage(Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690015);
            return string.Format(cacheKeyTemplate, tenantId);
        }

        public static string ForLicensePoints(Guid tenantId)
        {
            string cacheKeyTemplate = d.kj(2021690100);
            return string.Format(cacheKeyTemplate, tenantId);
        }
    }
}
