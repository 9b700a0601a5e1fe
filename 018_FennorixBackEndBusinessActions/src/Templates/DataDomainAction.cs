using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The data domains a package declares, those of the packages above it, and what a form needs
    /// to render a value of one.
    /// </summary>
    public class DataDomainAction : BaseActionWithSession
    {
        public DataDomainAction(Guid actionId)
            : base(actionId)
        {
        }

        public DataDomainMessage GetDataDomains(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToDomainMessage(DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetDataDomains(req.PackageId, context));
            }
        }

        /// <summary>
        /// The domains of the package and of every package above it, the package's own first.
        /// </summary>
        public DataDomainMessage GetInheritedDataDomains(SimplePackageRequestResponse req)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToDomainMessage(packages.GetPackageParents(req.PackageId, context).SelectMany(id => packages.GetDataDomains(id, context)));
            }
        }

        /// <summary>
        /// The domain of that id, looked up in the package and the packages above it.
        /// </summary>
        public DataRenderInfoMessage GetDataDomainRenderInfoById(Guid domainId, Guid packageId)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var domain = packages.GetPackageParents(packageId, context).SelectMany(id => packages.GetDataDomains(id, context)).FirstOrDefault(d => d.Id == domainId);
                if (domain == null)
                    throw new ObjectNotFoundException("DataDomain " + domainId);
                return new DataRenderInfoMessage
                {
                    DomainId = domain.Id,
                    DomainName = domain.Name,
                    DataType = domain.DataTypeName,
                    DomainType = domain.DomainType,
                    MinValue = domain.MinValue,
                    MaxValue = domain.MaxValue,
                    MaxLength = domain.MaxLength,
                    RequiresDataDescription = domain.RequiresDataDescription,
                    DataSourceType = domain.DataSourceType,
                    ConfigurationXml = domain.Configuration,
                };
            }
        }
    }
}
