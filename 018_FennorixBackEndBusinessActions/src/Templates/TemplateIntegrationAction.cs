using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The integrations a package declares, and those of the packages above it.
    /// </summary>
    public class TemplateIntegrationAction : BaseActionWithSession
    {
        public TemplateIntegrationAction(Guid actionId)
            : base(actionId)
        {
        }

        public IntegrationMessage GetTemplateIntegrations(SimplePackageRequestResponse req)
        {
            var message = new IntegrationMessage();
            using (var context = new DataAccessContext())
            {
                // Fill is called inside the using block, so whatever GetIntegrations returns is
                // read while the context is still open.
                return PackageItemMessages.Fill(message, message.Integration, DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(TenantId).GetIntegrations(new Package(req.PackageId), true, context));
            }
        }

        /// <summary>
        /// The integrations of the package and of every package above it, the package's own first.
        /// </summary>
        public IntegrationMessage GetInheritedTemplateIntegrations(SimplePackageRequestResponse req)
        {
            var message = new IntegrationMessage();
            // The adapter is resolved before the context is opened; only the queries below need
            // the context.
            var integrations = DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var package = new Package(req.PackageId);
                // Concat only reads its sources when Fill enumerates it, so Fill has to stay
                // inside the using block. The package's own integrations come first, then the ones
                // from packages above it.
                return PackageItemMessages.Fill(message, message.Integration, integrations.GetIntegrations(package, true, context).Concat(integrations.GetParentsIntegrations(package, context)));
            }
        }
    }
}
