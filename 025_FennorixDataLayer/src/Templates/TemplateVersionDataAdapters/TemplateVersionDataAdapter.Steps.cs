using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer.Templates.TemplateStepDataAdapters;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// The steps of versions one by one, as the versions' graphs store them.
    /// </summary>
    public partial class TemplateVersionDataAdapter : ITemplateStepDataAdapter
    {
        void IDataAdapter<TemplateStep>.Fill(TemplateStep entity, DataAccessContext context)
        {
            FillTemplateStep(entity, context);
        }

        void IDataAdapter<TemplateStep>.Drop(TemplateStep entity, DataAccessContext context)
        {
            // Deletes the step's row only, matched by tenant and id.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_step WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", entity.Id));
        }

        public virtual void FillValidationMappings(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context)
        {
            FillStepValidations(templateVersion, templateStep, context);
        }

        public virtual TemplateStep GetTemplateStep(Guid templateId, Guid templateVersionId, string templateStepName, DataAccessContext context)
        {
            // Returns the first step of that name in the name-sorted list, or null when there is
            // none.
            return StepsOf(templateVersionId, context).Find(s => s.Name == templateStepName);
        }

        /// <summary>
        /// The steps of the given versions whose name holds the text, in any case.
        /// </summary>
        public virtual List<TemplateStep> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            // Each id is read as a version id. A null name is treated as empty text, which every
            // name contains, so it matches every step.
            return packagesToSearch.SelectMany(id => StepsOf(id, context)).Where(s => s.Name.IndexOf(name ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public virtual void FillTemplateStep(TemplateStep persistibleObject, DataAccessContext context)
        {
            // Takes two reads: first the step's version, then that version's whole graph, from
            // which the step is picked.
            object versionId = DataAccessHelper.ExecuteScalar("SELECT version_id FROM template_step WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
            // ExecuteScalar gives null when the tenant has no such step, and the step then counts
            // as not found.
            TemplateStep stored = versionId is Guid ? StepsOf((Guid)versionId, context).Find(s => s.Id == persistibleObject.Id) : null;
            if (stored == null)
                throw new ObjectNotFoundException("TemplateStep " + persistibleObject.Id);
            // Copies every writable property, so the addressees and the rest come with the stored
            // step.
            foreach (PropertyInfo property in typeof(TemplateStep).GetProperties().Where(p => p.CanWrite))
                property.SetValue(persistibleObject, property.GetValue(stored));
        }

        /// <summary>
        /// The configuration of a version's step; a worklet's steps stand in the worklet's
        /// configuration, which is not read step by step.
        /// </summary>
        public virtual void FillTemplateStepConfiguration(TemplateStepBase templateStep, DataAccessContext context)
        {
            // Anything other than a TemplateStep throws NotSupportedException.
            var step = templateStep as TemplateStep ?? throw new NotSupportedException(templateStep.GetType().Name);
            // A missing row or a NULL configuration leaves Configuration null.
            step.Configuration = DataAccessHelper.ExecuteScalar("SELECT configuration FROM template_step WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", step.Id)) as string;
        }

        private List<TemplateStep> StepsOf(Guid versionId, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = versionId };
            FillSteps(version, context);
            return version.Steps;
        }
    }
}
