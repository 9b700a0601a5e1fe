/*
 * Adds no members; all behavior comes from LicenseDataAdapter.
 */
using Qframework.Common.DataLayer;
using Qframework.Common.Security.Licenses;

namespace Fennorix.DataLayer.Licenses
{
    public class LicenseDataAdapterOra : LicenseDataAdapter
    {
    }
}
