/*
 * Tenant licensing kinds; ConsumptionBased is default 0.
 */
namespace Fennorix.Common;

public enum TenantLicensingType
{
    ConsumptionBased,
    UserBased,
    User
}
