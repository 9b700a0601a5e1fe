using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The custom forms of a template version's flows: the start form, the flow's and its edit
    /// form, and the form a task is responded with; each is one of the custom forms the version
    /// and the packages above it declare.
    /// </summary>
    public partial class CustomFormAction
    {
        /// <summary>
        /// The start form of the version, or of the template's production version.
        /// </summary>
        public CustomFormMessage GetStartFlowCustomFormById(Guid templateId, Guid? versionId)
        {
            using (var context = new DataAccessContext())
            {
                var template = new Template(templateId);
                if (!versionId.HasValue)
                    DataAdapterFactory.Instance.GetTemplateDataAdapter(TenantId).Fill(template, context);
                return FlowForm(versionId ?? template.ProductionVersionId, FormType.FlowForm, context);
            }
        }

        public CustomFormMessage GetFlowCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return FlowForm(FlowVersion(flowId, context), FormType.FlowForm, context);
            }
        }

        public CustomFormMessage GetFlowEditCustomFormById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return FlowForm(FlowVersion(flowId, context), FormType.FlowEditForm, context);
            }
        }

        public CustomFormMessage GetTaskResponseCustomFormById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                CustomForm form = TaskForm(flowId, flowStepId, context);
                return PackageAction.ToCustomFormMessage(form == null ? new CustomForm[0] : new[] { form });
            }
        }

        /// <summary>
        /// The form-designer form the task's custom form is made with (the form the task site
        /// shows); empty when the task has none.
        /// </summary>
        public string GetTaskResponseCustomFormFromDesignerIdById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                CustomForm form = TaskForm(flowId, flowStepId, context);
                return form == null || form.FromDesignerConfiguration == null ? string.Empty : form.FromDesignerConfiguration.Id.ToString();
            }
        }

        private CustomForm TaskForm(Guid flowId, Guid flowStepId, DataAccessContext context)
        {
            Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
            FlowStep step = flow.Steps.Find(s => s.Id == flowStepId);
            if (step == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(flowStepId.ToString());
            var configuration = EngineAction.CreateStep(step.TemplateStep).Configuration as UserStepConfigBase;
            return configuration == null ? null : FindForm(flow.TemplateVersionId, configuration.CustomFormId, context);
        }

        private Guid FlowVersion(Guid flowId, DataAccessContext context)
        {
            var flow = new Flow { Id = flowId };
            DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
            return flow.TemplateVersionId;
        }

        private CustomFormMessage FlowForm(Guid versionId, FormType formType, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = versionId };
            DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(TenantId).FillFormConfiguration(version, formType, context);
            FormConfiguration configuration = formType == FormType.FlowEditForm ? version.FlowEditFormConfiguration : version.FlowFormConfiguration;
            CustomForm form = configuration == null || configuration.CustomForm == null ? null : FindForm(versionId, configuration.CustomForm.Id, context);
            return PackageAction.ToCustomFormMessage(form == null ? new CustomForm[0] : new[] { form });
        }

        private CustomForm FindForm(Guid versionId, Guid formId, DataAccessContext context)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            return formId == Guid.Empty ? null : packages.GetPackageParents(versionId, context).SelectMany(id => packages.GetCustomForms(id, context)).FirstOrDefault(f => f.Id == formId);
        }
    }
}
