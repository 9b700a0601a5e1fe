using System;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    public partial class PackageAction
    {
        /// <summary>
        /// Whether the session's user holds the package checked out.
        /// </summary>
        public bool IsPackageCheckedOutByUser(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                var package = this.LoadPackage(packageId, context);
                return package.CheckoutBy != null && package.CheckoutBy.Id == this.UserId;
            }
        }
    }
}
