using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Fennorix.BackEnd.BusinessActions.Properties;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// A guest's start of a flow: only of a template version open to guests (its
    /// AllowStartAsGuest); the production version where the request names none.
    /// </summary>
    public partial class FlowAction
    {
        public FlowMessage GetNewGuestFlow(NewFlowRequest req)
        {
            // The checked version id is written back, so GetNewFlow uses exactly the version that
            // passed the guest check.
            req.VersionId = GetVersionOpenToGuests(req.TemplateId, req.VersionId);
            return GetNewFlow(req);
        }

        public Task<FlowResponse> StartFlowAsGuestAsync(FlowMessage req)
        {
            // Same as above: StartFlowAsync starts the version that was checked, not a production
            // version resolved again.
            req.VersionId = GetVersionOpenToGuests(req.TemplateId, req.VersionId);
            return StartFlowAsync(req);
        }

        /// <summary>
        /// An empty version id means the template's production version. A missing template or
        /// version raises ObjectNotFoundException, and a version not open to guests raises
        /// NotAuthorizedException.
        /// </summary>
        private Guid GetVersionOpenToGuests(Guid templateId, Guid versionId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
                if (versionId == Guid.Empty)
                    versionId = ((packages.GetPackageById(templateId, context) as Template) ?? throw new ObjectNotFoundException(templateId.ToString())).ProductionVersionId;
                var version = packages.GetPackageById(versionId, context) as TemplateVersion;
                if (version == null)
                    throw new ObjectNotFoundException(versionId.ToString());
                if (!version.AllowStartAsGuest)
                    throw new NotAuthorizedException(Resources.AccessDenied);
                return versionId;
            }
        }
    }
}
