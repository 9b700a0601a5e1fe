using System;
using System.Linq;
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
    public class CustomFormAction : BaseActionWithSession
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
                return this.GetVersionForm(versionId ?? template.ProductionVersionId, FormType.FlowForm, context);
            }
        }

        public CustomFormMessage GetFlowCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return this.GetVersionForm(this.ReadGuid("SELECT template_version_id FROM flow WHERE tenant_id = @tenant AND id = @id", flowId, Guid.Empty, context), FormType.FlowForm, context);
            }
        }

        public CustomFormMessage GetFlowEditCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return this.GetVersionForm(this.ReadGuid("SELECT template_version_id FROM flow WHERE tenant_id = @tenant AND id = @id", flowId, Guid.Empty, context), FormType.FlowEditForm, context);
            }
        }

        /// <summary>
        /// The form of the step the flow step runs.
        /// </summary>
        public CustomFormMessage GetTaskResponseCustomFormById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                Guid versionId = this.ReadGuid("SELECT template_version_id FROM flow WHERE tenant_id = @tenant AND id = @id", flowId, Guid.Empty, context);
                Guid formId = this.ReadGuid("SELECT s.custom_form_id FROM flow_step f JOIN template_step s ON s.id = f.template_step_id WHERE s.tenant_id = @tenant AND f.id = @id AND f.flow_id = @flow",
                    flowStepId, flowId, context);
                return this.GetBranchForm(versionId, formId, context);
            }
        }

        private CustomFormMessage GetVersionForm(Guid versionId, FormType formType, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = versionId };
            DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(TenantId).FillFormConfiguration(version, formType, context);
            var configuration = formType == FormType.FlowEditForm ? version.FlowEditFormConfiguration : version.FlowFormConfiguration;
            return this.GetBranchForm(versionId, configuration == null || configuration.CustomForm == null ? Guid.Empty : configuration.CustomForm.Id, context);
        }

        /// <summary>
        /// The custom form of that id among those of the package and the packages above it; no form for none.
        /// </summary>
        private CustomFormMessage GetBranchForm(Guid packageId, Guid formId, DataAccessContext context)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            return PackageAction.ToCustomFormMessage(packages.GetPackageParents(packageId, context).SelectMany(id => packages.GetCustomForms(id, context)).Where(f => f.Id == formId).Take(1));
        }

        private Guid ReadGuid(string sql, Guid id, Guid flowId, DataAccessContext context)
        {
            object value = DataAccessHelper.ExecuteScalar(sql, context, DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", id), DataAccessHelper.CreateParameter(context, "flow", flowId));
            return value == null ? Guid.Empty : (Guid)value;
        }
    }
}
