using System;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The step classes templates can use.
    /// </summary>
    public class TemplateStepClassAction : BaseActionWithSession
    {
        public TemplateStepClassAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The step classes a template of the package can use: the tenant's catalog.
        /// </summary>
        public TemplateStepClassResponse GetTemplateStepClassesByPackageId(Guid packageId)
        {
            return this.GetStepClasses(null);
        }

        public TemplateStepClassResponse GetStepClasses(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return new TemplateStepClassResponse { StepClasses = DataAdapterFactory.Instance.GetTemplateStepClassAdapter(TenantId).GetStepClasses(context) };
            }
        }
    }
}
