using System;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The custom forms a package declares, those of the packages above it, and the forms a flow
    /// of a version starts with, is shown and edited with, and a step is responded with.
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

        /// <summary>
        /// The start form of the version, or of the template's production version without one.
        /// </summary>
        public CustomFormMessage GetStartFlowCustomFormById(Guid templateId, Guid? versionId)
        {
            using (var context = new DataAccessContext())
            {
                var template = new Template(templateId);
                DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).Fill(template, context);
                return ToMessage(this.Forms.GetCustomForm(new TemplateVersion { Id = versionId ?? template.ProductionVersionId }, context));
            }
        }

        public CustomFormMessage GetFlowCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(this.Forms.GetCustomForm(new Flow(flowId), FormType.FlowForm, context));
            }
        }

        public CustomFormMessage GetFlowEditCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(this.Forms.GetCustomForm(new Flow(flowId), FormType.FlowEditForm, context));
            }
        }

        /// <summary>
        /// The form of the step the flow step runs.
        /// </summary>
        public CustomFormMessage GetTaskResponseCustomFormById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(this.Forms.GetCustomForm(new FlowStep { FlowId = flowId, Id = flowStepId }, context));
            }
        }

        /// <summary>
        /// The form designer's id of the form the flow step is responded with; null when that form
        /// was not made in the designer.
        /// </summary>
        public string GetTaskResponseCustomFormFromDesignerIdById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                var form = this.Forms.GetCustomForm(new FlowStep { FlowId = flowId, Id = flowStepId }, context);
                return form == null || form.FromDesignerConfiguration == null ? null : form.FromDesignerConfiguration.Id.ToString();
            }
        }

        private DataLayer.Templates.CustomFormDataAdapters.CustomFormDataAdapter Forms
        {
            get { return DataAdapterFactory.Instance.GetCustomFormDataAdapter(TenantId); }
        }

        /// <summary>
        /// The form as the one row of its message; no row for none.
        /// </summary>
        private static CustomFormMessage ToMessage(CustomForm form)
        {
            return PackageAction.ToCustomFormMessage(form == null ? new CustomForm[0] : new[] { form });
        }
    }
}
