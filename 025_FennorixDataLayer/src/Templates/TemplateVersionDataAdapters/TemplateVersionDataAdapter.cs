using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// Template versions in portable SQL: the package row, the version's own columns, its items and
    /// the steps and connections of its graph.
    /// </summary>
    public class TemplateVersionDataAdapter : GenericDataAdapter<TemplateVersion>
    {
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        protected override void FillImplementation(TemplateVersion persistibleObject, DataAccessContext context)
        {
            Packages.Fill(persistibleObject, context);
        }

        protected override void DropImplementation(TemplateVersion persistibleObject, DataAccessContext context)
        {
            Packages.Drop(persistibleObject, context);
        }

        /// <summary>
        /// Reads the version with its items and steps.
        /// </summary>
        public virtual void FillAll(TemplateVersion version, DataAccessContext context)
        {
            Packages.Fill(version, context);
            Packages.FillItems(version, context);
            FillSteps(version, context);
        }

        /// <summary>
        /// Stores the version's row and columns; its container is its template.
        /// </summary>
        public virtual void Update(TemplateVersion version, DataAccessContext context)
        {
            if (version.Container == null && version.Template != null)
                version.Container = new BusinessLayer.Packages.Package(version.TemplateId);
            Packages.Update(version, context);
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template_version (id, template_id, is_draft, is_bpmn, is_ai_generated, allow_start_as_guest) " +
                                             "VALUES (@id, @template, @draft, @bpmn, @ai, @guest) ON CONFLICT (id) DO UPDATE SET " +
                                             "is_draft = EXCLUDED.is_draft, allow_start_as_guest = EXCLUDED.allow_start_as_guest", context,
                DataAccessHelper.CreateParameter(context, "id", version.Id),
                DataAccessHelper.CreateParameter(context, "template", version.TemplateId),
                DataAccessHelper.CreateParameter(context, "draft", version.IsDraft),
                DataAccessHelper.CreateParameter(context, "bpmn", version.IsBpmn),
                DataAccessHelper.CreateParameter(context, "ai", version.IsAIGenerated),
                DataAccessHelper.CreateParameter(context, "guest", version.AllowStartAsGuest));
        }

        /// <summary>
        /// Stores the version with its items and the steps of its graph.
        /// </summary>
        public virtual void UpdateAll(TemplateVersion version, DataAccessContext context)
        {
            Update(version, context);
            Packages.UpdateItems(version, context);
            UpdateSteps(version, context);
        }

        public virtual void FillSteps(TemplateVersion version, DataAccessContext context)
        {
            version.Steps = new List<TemplateStep>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, step_class_id, name, description, configuration, graphic_configuration, responses, scope, parent_step_id, stage_id, referenced_worklet_id, custom_form_id " +
                "FROM template_step WHERE tenant_id = @tenant AND version_id = @id ORDER BY name", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id)))
            {
                while (reader.Read())
                {
                    var step = new TemplateStep
                    {
                        Id = reader.GetGuid(0),
                        TemplateStepClassId = reader.GetGuid(1),
                        Name = reader.GetString(2),
                        Description = Text(reader, 3),
                        Configuration = Text(reader, 4),
                        GraphicConfiguration = Text(reader, 5),
                        Responses = Text(reader, 6),
                        Scope = Text(reader, 7),
                        ParentStepId = Id(reader, 8),
                        StageId = Id(reader, 9),
                        ReferencedWorkletId = Id(reader, 10),
                        CustomFormId = Id(reader, 11),
                    };
                    version.Steps.Add(step);
                }
            }
            version.Connections = new List<TemplateStepConnection>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, name, from_step_id, from_connector, to_step_id, to_connector, is_default, is_error, is_timeout, is_association, graphic_configuration " +
                "FROM template_step_connection WHERE tenant_id = @tenant AND version_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id)))
            {
                while (reader.Read())
                    version.Connections.Add(new TemplateStepConnection
                    {
                        Id = reader.GetGuid(0),
                        Name = Text(reader, 1),
                        FromTemplateStepId = reader.GetGuid(2),
                        FromTemplateStepConnectorId = Text(reader, 3),
                        ToTemplateStepId = reader.GetGuid(4),
                        ToTemplateStepConnectorId = Text(reader, 5),
                        IsDefault = reader.GetBoolean(6),
                        IsError = reader.GetBoolean(7),
                        IsTimeOut = reader.GetBoolean(8),
                        IsAssociation = reader.GetBoolean(9),
                        GraphicConfigurationXml = Text(reader, 10),
                    });
            }
        }

        /// <summary>
        /// Replaces the stored steps of the version and their connections with the version's.
        /// </summary>
        public virtual void UpdateSteps(TemplateVersion version, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_step WHERE tenant_id = @tenant AND version_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id));
            foreach (var step in version.Steps)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step (id, tenant_id, version_id, step_class_id, name, description, configuration, graphic_configuration, responses, scope, " +
                                                 "parent_step_id, stage_id, referenced_worklet_id, custom_form_id) VALUES (@id, @tenant, @version, @class, @name, @description, @configuration, " +
                                                 "@graphic, @responses, @scope, @parent, @stage, @worklet, @form)", context,
                    DataAccessHelper.CreateParameter(context, "id", step.Id == Guid.Empty ? (step.Id = Guid.NewGuid()) : step.Id),
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "version", version.Id),
                    DataAccessHelper.CreateParameter(context, "class", step.TemplateStepClassId), DataAccessHelper.CreateParameter(context, "name", step.Name),
                    DataAccessHelper.CreateParameter(context, "description", step.Description), DataAccessHelper.CreateParameter(context, "configuration", step.Configuration),
                    DataAccessHelper.CreateParameter(context, "graphic", step.GraphicConfiguration), DataAccessHelper.CreateParameter(context, "responses", step.Responses),
                    DataAccessHelper.CreateParameter(context, "scope", step.Scope), DataAccessHelper.CreateParameter(context, "parent", Nullable(step.ParentStepId)),
                    DataAccessHelper.CreateParameter(context, "stage", Nullable(step.StageId)), DataAccessHelper.CreateParameter(context, "worklet", Nullable(step.ReferencedWorkletId)),
                    DataAccessHelper.CreateParameter(context, "form", Nullable(step.CustomFormId)));
            foreach (var connection in version.Connections)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step_connection (id, tenant_id, version_id, name, from_step_id, from_connector, to_step_id, to_connector, " +
                                                 "is_default, is_error, is_timeout, is_association, graphic_configuration) VALUES (@id, @tenant, @version, @name, @from, @fromConnector, " +
                                                 "@to, @toConnector, @default, @error, @timeout, @association, @graphic)", context,
                    DataAccessHelper.CreateParameter(context, "id", connection.Id == Guid.Empty ? (connection.Id = Guid.NewGuid()) : connection.Id),
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "version", version.Id),
                    DataAccessHelper.CreateParameter(context, "name", connection.Name), DataAccessHelper.CreateParameter(context, "from", connection.FromTemplateStepId),
                    DataAccessHelper.CreateParameter(context, "fromConnector", connection.FromTemplateStepConnectorId), DataAccessHelper.CreateParameter(context, "to", connection.ToTemplateStepId),
                    DataAccessHelper.CreateParameter(context, "toConnector", connection.ToTemplateStepConnectorId), DataAccessHelper.CreateParameter(context, "default", connection.IsDefault),
                    DataAccessHelper.CreateParameter(context, "error", connection.IsError), DataAccessHelper.CreateParameter(context, "timeout", connection.IsTimeOut),
                    DataAccessHelper.CreateParameter(context, "association", connection.IsAssociation), DataAccessHelper.CreateParameter(context, "graphic", connection.GraphicConfigurationXml));
        }

        private static string Text(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        private static Guid Id(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? Guid.Empty : reader.GetGuid(i);
        }

        private static object Nullable(Guid id)
        {
            return id == Guid.Empty ? (object)null : id;
        }
    }
}
