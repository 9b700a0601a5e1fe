using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The custom forms a package declares, and those of the packages above it.
    /// </summary>
    public partial class CustomFormAction : BaseActionWithSession
    {
        public CustomFormAction(Guid actionId)
            : base(actionId)
        {
        }

        public CustomFormMessage GetCustomForms(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToCustomFormMessage(DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetCustomForms(req.PackageId, context));
            }
        }

        /// <summary>
        /// The custom forms of the package and of every package above it, the package's own first.
        /// </summary>
        public CustomFormMessage GetInheritedCustomForms(SimplePackageRequestResponse req)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToCustomFormMessage(packages.GetPackageParents(req.PackageId, context).SelectMany(id => packages.GetCustomForms(id, context)));
            }
        }
    }
}
