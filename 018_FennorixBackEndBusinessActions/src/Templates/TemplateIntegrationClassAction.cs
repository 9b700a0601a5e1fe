using System;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The integration classes templates can use.
    /// </summary>
    public class TemplateIntegrationClassAction : BaseActionWithSession
    {
        public TemplateIntegrationClassAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The integration classes a template of the package can use: the tenant's catalog.
        /// </summary>
        public TemplateIntegrationClassResponse GetTemplateIntegrationClasses(SimplePackageRequestResponse req)
        {
            var response = new TemplateIntegrationClassResponse();
            using (var context = new DataAccessContext())
            {
                response.TemplateIntegrationClasses.AddRange(DataAdapterFactory.Instance.GetTemplateStepClassAdapter(TenantId).GetIntegrationClasses(context));
            }
            return response;
        }
    }
}
