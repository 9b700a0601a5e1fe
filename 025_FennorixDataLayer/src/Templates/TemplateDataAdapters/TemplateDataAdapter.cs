using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateDataAdapters
{
    /// <summary>
    /// Templates in portable SQL: the package row, the template's own columns, its stages and its
    /// versions.
    /// </summary>
    public partial class TemplateDataAdapter : GenericDataAdapter<Template>, ITemplateDataAdapter
    {
        /// <summary>
        /// Each access builds a new adapter carrying the current TenantId.
        /// </summary>
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        protected override void FillImplementation(Template persistibleObject, DataAccessContext context)
        {
            Packages.Fill(persistibleObject, context);
        }

        protected override void DropImplementation(Template persistibleObject, DataAccessContext context)
        {
            Packages.Drop(persistibleObject, context);
        }

        public virtual void Update(Template template, DataAccessContext context)
        {
            // The package row is written first, then the template row under the same id.
            Packages.Update(template, context);
            // On conflict only production_version_id and notify_error_flows change; is_bpmn,
            // is_ai_generated and stage_calendar_id keep the values first inserted. An empty
            // production version or calendar id is stored as NULL.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template (id, production_version_id, notify_error_flows, is_bpmn, is_ai_generated, stage_calendar_id) " +
                                             "VALUES (@id, @production, @notify, @bpmn, @ai, @calendar) ON CONFLICT (id) DO UPDATE SET " +
                                             "production_version_id = EXCLUDED.production_version_id, notify_error_flows = EXCLUDED.notify_error_flows", context,
                DataAccessHelper.CreateParameter(context, "id", template.Id),
                DataAccessHelper.CreateParameter(context, "production", template.ProductionVersionId == Guid.Empty ? (object)null : template.ProductionVersionId),
                DataAccessHelper.CreateParameter(context, "notify", template.NotifyErrorFlows),
                DataAccessHelper.CreateParameter(context, "bpmn", template.IsBpmn),
                DataAccessHelper.CreateParameter(context, "ai", template.IsAIGenerated),
                DataAccessHelper.CreateParameter(context, "calendar", template.StageCalendarId == Guid.Empty ? (object)null : template.StageCalendarId));
        }

        /// <summary>
        /// Stores the template with its items and stages (not its versions, which the version
        /// adapter stores).
        /// </summary>
        public virtual void UpdateAll(Template template, DataAccessContext context)
        {
            Update(template, context);
            Packages.UpdateItems(template, context);
            UpdateStages(template, context);
        }

        public virtual void UpdateStages(Template template, DataAccessContext context)
        {
            // Stages are replaced as a whole: all rows are deleted, then the list is inserted, so
            // a stage left out of the list is gone and an empty list leaves none. template.Stages
            // must not be null.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_stage WHERE tenant_id = @tenant AND template_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", template.Id));
            foreach (var stage in template.Stages)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_stage (id, tenant_id, template_id, name, description, stage_order, duration, expected_time, maximum_time) VALUES (@id, @tenant, @template, @name, @description, @order, @duration, @expected, @maximum)", context,
                    DataAccessHelper.CreateParameter(context, "id", stage.Id == Guid.Empty ? (stage.Id = Guid.NewGuid()) : stage.Id),
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "template", template.Id),
                    DataAccessHelper.CreateParameter(context, "name", stage.Name), DataAccessHelper.CreateParameter(context, "description", stage.Description),
                    DataAccessHelper.CreateParameter(context, "order", stage.Order), DataAccessHelper.CreateParameter(context, "duration", stage.Duration),
                    DataAccessHelper.CreateParameter(context, "expected", stage.ExpectedTime), DataAccessHelper.CreateParameter(context, "maximum", stage.MaximumTime));
        }

        public virtual void FillStages(Template template, DataAccessContext context)
        {
            // The list is replaced even when there are no rows, so it ends up empty, not null.
            template.Stages = new List<TemplateStage>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, name, description, stage_order, duration, expected_time, maximum_time FROM template_stage WHERE tenant_id = @tenant AND template_id = @id ORDER BY stage_order", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", template.Id)))
            {
                while (reader.Read())
                    template.Stages.Add(new TemplateStage
                    {
                        Id = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        Description = reader.IsDBNull(2) ? null : reader.GetString(2),
                        Order = reader.GetInt32(3),
                        Duration = reader.IsDBNull(4) ? (int?)null : reader.GetInt32(4),
                        ExpectedTime = reader.IsDBNull(5) ? null : reader.GetString(5),
                        MaximumTime = reader.IsDBNull(6) ? null : reader.GetString(6),
                    });
            }
        }

        /// <summary>
        /// Reads the versions of the template, each with its items and steps.
        /// </summary>
        public virtual void FillTemplateVersions(Template template, DataAccessContext context)
        {
            var versionAdapter = new TemplateVersionDataAdapter { TenantId = TenantId };
            template.Versions = new List<TemplateVersion>();
            // The versions are the template's child packages; each is filled by the version
            // adapter.
            foreach (Guid id in Packages.GetChildren(template.Id, context))
            {
                var version = new TemplateVersion(template.Id, id);
                versionAdapter.FillAll(version, context);
                // Set after FillAll so that every version points to this template instance.
                version.Template = template;
                template.Versions.Add(version);
            }
        }
    
        public virtual void UpdateAll(Template persistibleObject, bool deleteItems, DataAccessContext context)
        {
            Update(persistibleObject, context);
            // deleteItems is passed on to the package adapter, which decides what happens to the
            // items.
            Packages.UpdateAll(persistibleObject, deleteItems, context);
            UpdateStages(persistibleObject, context);
        }

        public virtual void UpdatePackageContent(PackageBase packageBase, DataAccessContext context)
        {
            Packages.UpdatePackageContent(packageBase, context);
        }

        public virtual void UpdateTemplate(Template template, DataAccessContext context)
        {
            Update(template, context);
        }

        public virtual void UpdateNotifyErrorFlows(Template template, DataAccessContext context)
        {
            // Changes only this one column of the template row.
            DataAccessHelper.ExecuteNonQuery("UPDATE template SET notify_error_flows = @notify WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "notify", template.NotifyErrorFlows), DataAccessHelper.CreateParameter(context, "id", template.Id));
        }

        public virtual PackageRequestResponse GetPackageTemp(PackageBase packageBase, DataAccessContext context)
        {
            return Packages.GetPackageTemp(packageBase, context);
        }

        public virtual PackageRequestResponse GetTemplateTemp(Guid templateId, DataAccessContext context)
        {
            // Looked up by id alone, with no loaded package.
            return Packages.GetPackageTemp(templateId, context);
        }

        public virtual void UpdatePackageTemp(PackageRequestResponse packageRequest, DataAccessContext context)
        {
            Packages.UpdatePackageTemp(packageRequest, context);
        }
}
}
