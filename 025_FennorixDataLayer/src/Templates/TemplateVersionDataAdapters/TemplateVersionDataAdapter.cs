using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// Template versions in portable SQL: the package row, the version's own columns, its items and
    /// the steps and connections of its graph.
    /// </summary>
    public partial class TemplateVersionDataAdapter : GenericDataAdapter<TemplateVersion>, ITemplateVersionDataAdapter
    {
        /// <summary>
        /// The text of a scope element, as an XML column stores it.
        /// </summary>
        public static string GetXmlFromScope(System.Xml.XmlElement scope)
        {
            // Throws on a null element, unlike the overload below.
            return scope.OuterXml;
        }

        /// <summary>
        /// The scope XML of a step's or form's scope; null for none.
        /// </summary>
        public static string GetXmlFromScope(TemplateInteractionScope scope)
        {
            return scope == null ? null : scope.Xml;
        }

        /// <summary>
        /// The custom form's id as an SQL literal, or NULL.
        /// </summary>
        protected static string GetCustomFormIdSqlString(CustomForm customForm)
        {
            // NULL is returned unquoted so that it can stand in the SQL as the null literal.
            return customForm == null ? "NULL" : DataAccessHelper.GetString(customForm.Id);
        }

        private PackageDataAdapter Packages
        {
            // Builds a new adapter on every use, always for this adapter's current tenant.
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        protected override void FillImplementation(TemplateVersion persistibleObject, DataAccessContext context)
        {
            // Reads the package row only; FillAll also reads items, steps and forms.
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
            // The package row is filled before the items and steps are read for the same version.
            Packages.FillItems(version, context);
            FillSteps(version, context);
            // One read per form, each from its own column of the version's row.
            FillFormConfiguration(version, FormType.FlowForm, context);
            FillFormConfiguration(version, FormType.FlowEditForm, context);
        }

        /// <summary>
        /// Stores the version's row and columns; its container is its template.
        /// </summary>
        public virtual void Update(TemplateVersion version, DataAccessContext context)
        {
            // A version without a container is given a Package built from its TemplateId.
            if (version.Container == null && version.Template != null)
                version.Container = new BusinessLayer.Packages.Package(version.TemplateId);
            // The package row is written first, then the version's own columns.
            Packages.Update(version, context);
            UpdateTemplateVersionTable(version, context);
        }

        /// <summary>
        /// Stores the version's own columns.
        /// </summary>
        protected virtual void UpdateTemplateVersionTable(TemplateVersion version, DataAccessContext context)
        {
            // An upsert on id. A new version gets every column. An existing one updates only
            // is_draft, allow_start_as_guest and the two graph columns, so template_id, is_bpmn
            // and is_ai_generated keep the values first stored.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template_version (id, template_id, is_draft, is_bpmn, is_ai_generated, allow_start_as_guest, graphic_configuration, graph_xml) " +
                                             "VALUES (@id, @template, @draft, @bpmn, @ai, @guest, @graphic, @graph) ON CONFLICT (id) DO UPDATE SET " +
                                             "is_draft = EXCLUDED.is_draft, allow_start_as_guest = EXCLUDED.allow_start_as_guest, " +
                                             "graphic_configuration = EXCLUDED.graphic_configuration, graph_xml = EXCLUDED.graph_xml", context,
                DataAccessHelper.CreateParameter(context, "graphic", version.GraphicConfiguration),
                DataAccessHelper.CreateParameter(context, "graph", version.GraphXml),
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
            // The forms are written by an UPDATE on the version's row, which changes nothing
            // unless Update has already put that row in place.
            UpdateFormConfiguration(version, context);
        }

        public virtual void FillSteps(TemplateVersion version, DataAccessContext context)
        {
            // The list is replaced, not added to; a version with no step rows ends with an empty
            // list.
            version.Steps = new List<TemplateStep>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, step_class_id, name, description, configuration, graphic_configuration, responses, scope, parent_step_id, stage_id, referenced_worklet_id, custom_form_id, sends_notifications " +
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
                        SendsNotifications = reader.GetBoolean(12),
                    };
                    version.Steps.Add(step);
                }
            }
            // Runs after all steps are read. The join limits the rows to this version's steps, and
            // position keeps each step's role order.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT a.step_id, a.role_id FROM template_step_addressee a JOIN template_step s ON s.id = a.step_id " +
                "WHERE s.tenant_id = @tenant AND s.version_id = @id ORDER BY a.position", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id)))
            {
                while (reader.Read())
                    version.FindStep(reader.GetGuid(0)).AddresseeRoles.Add(reader.GetGuid(1));
            }
            // Replaced as well; connections come in no set order, as there is no ORDER BY.
            version.Connections = new List<TemplateStepConnection>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, name, from_step_id, from_connector, to_step_id, to_connector, is_default, is_error, is_timeout, is_association, graphic_configuration " +
                "FROM template_step_connection WHERE tenant_id = @tenant AND version_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id)))
            {
                // A NULL graphic configuration stays null; any other text is parsed into a
                // document.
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
                        GraphicConfigurationXml = reader.IsDBNull(10) ? null : Qframework.Common.SerializationUtility.ToDocument(reader.GetString(10)),
                    });
            }
        }

        /// <summary>
        /// Replaces the stored steps of the version, their addressees and connections with the version's.
        /// </summary>
        public virtual void UpdateSteps(TemplateVersion version, DataAccessContext context)
        {
            // Every stored step of the version is deleted first, so a step dropped from the list
            // does not survive. The rest are written again, before the connections that name them.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_step WHERE tenant_id = @tenant AND version_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", version.Id));
            foreach (var step in version.Steps)
                UpdateTemplateStep(version, step, context);
            foreach (var connection in version.Connections)
            {
                // Associations go through their own hook, which by default stores them as
                // connections with the flag set.
                if (connection.IsAssociation)
                    InsertTemplateStepAssociation(version, connection, context);
                else
                    InsertTemplateStepConnection(version, connection, context);
            }
        }

        protected virtual void InsertTemplateStepConnection(TemplateVersion version, TemplateStepConnection connection, DataAccessContext context)
        {
            // A connection with no id gets a new one, written back to the object so the caller
            // sees it.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step_connection (id, tenant_id, version_id, name, from_step_id, from_connector, to_step_id, to_connector, " +
                                             "is_default, is_error, is_timeout, is_association, graphic_configuration) VALUES (@id, @tenant, @version, @name, @from, @fromConnector, " +
                                             "@to, @toConnector, @default, @error, @timeout, @association, @graphic)", context,
                DataAccessHelper.CreateParameter(context, "id", connection.Id == Guid.Empty ? (connection.Id = Guid.NewGuid()) : connection.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "version", version.Id),
                DataAccessHelper.CreateParameter(context, "name", connection.Name), DataAccessHelper.CreateParameter(context, "from", connection.FromTemplateStepId),
                DataAccessHelper.CreateParameter(context, "fromConnector", connection.FromTemplateStepConnectorId), DataAccessHelper.CreateParameter(context, "to", connection.ToTemplateStepId),
                DataAccessHelper.CreateParameter(context, "toConnector", connection.ToTemplateStepConnectorId), DataAccessHelper.CreateParameter(context, "default", connection.IsDefault),
                DataAccessHelper.CreateParameter(context, "error", connection.IsError), DataAccessHelper.CreateParameter(context, "timeout", connection.IsTimeOut),
                DataAccessHelper.CreateParameter(context, "association", connection.IsAssociation),
                DataAccessHelper.CreateParameter(context, "graphic", connection.GraphicConfigurationXml == null ? null : connection.GraphicConfigurationXml.OuterXml));
        }

        /// <summary>
        /// An association (a connection drawn to an artifact) is stored as a connection with its flag.
        /// </summary>
        protected virtual void InsertTemplateStepAssociation(TemplateVersion version, TemplateStepConnection connection, DataAccessContext context)
        {
            InsertTemplateStepConnection(version, connection, context);
        }

        /// <summary>
        /// Timed actions are kept in the step's configuration, so the base stores none apart.
        /// </summary>
        protected virtual void UpdateTemplateStepAction(TemplateStepAction timedAction, TemplateStep ts, DataAccessContext context)
        {
        }

        private static string Text(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        /// <summary>
        /// Guid.Empty means no id in both directions: Id reads a NULL column as Guid.Empty.
        /// </summary>
        private static Guid Id(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? Guid.Empty : reader.GetGuid(i);
        }

        /// <summary>
        /// Nullable writes Guid.Empty back as NULL.
        /// </summary>
        private static object Nullable(Guid id)
        {
            return id == Guid.Empty ? (object)null : id;
        }
    
        #region The rest of ITemplateVersionDataAdapter

        public virtual void UpdateAll(TemplateVersion persistibleObject, bool deleteItems, DataAccessContext context)
        {
            Update(persistibleObject, context);
            // This overload passes deleteItems to Packages.UpdateAll and does not write the forms.
            Packages.UpdateAll(persistibleObject, deleteItems, context);
            UpdateSteps(persistibleObject, context);
        }

        public virtual void UpdatePackageContent(TemplateVersion templateVersion, DataAccessContext context)
        {
            UpdateAll(templateVersion, context);
        }

        public virtual void FillTemplateVersionInfo(TemplateVersion templateVersion, DataAccessContext context)
        {
            Packages.Fill(templateVersion, context);
        }

        public virtual void FillTemplateVersionTable(TemplateVersion templateVersion, DataAccessContext context)
        {
            Packages.Fill(templateVersion, context);
        }

        /// <summary>
        /// Reads the version with its start form.
        /// </summary>
        public virtual void FillStartInformation(TemplateVersion templateVersion, DataAccessContext context)
        {
            Packages.Fill(templateVersion, context);
            FillFormConfiguration(templateVersion, FormType.FlowForm, context);
        }

        /// <summary>
        /// Reads the form of that type (the start form or the edit form) of the version.
        /// </summary>
        public virtual void FillFormConfiguration(TemplateVersion templateVersion, FormType formType, DataAccessContext context)
        {
            var message = Qframework.Common.SerializationUtility.XmlToObject<FormConfigurationMessage>((string)DataAccessHelper.ExecuteScalar(
                "SELECT " + FormColumn(formType) + " FROM template_version WHERE id = @id", context, DataAccessHelper.CreateParameter(context, "id", templateVersion.Id)));
            // When there is no message, the form is an empty FormConfiguration, never null.
            FormConfiguration configuration = new FormConfiguration();
            if (message != null)
            {
                configuration = new FormConfiguration
                {
                    CustomForm = message.CustomFormId == Guid.Empty ? null : new CustomForm(message.CustomFormId),
                    Scope = message.Scope == null ? null : Qframework.Common.SerializationUtility.ObjectToXmlString(message.Scope),
                };
                configuration.ValidationMappings.AddRange(message.ValidationMappings.Select(v => new ValidationMapping(v)));
            }
            // Any type other than the edit form is kept as the start form, matching FormColumn.
            if (formType == FormType.FlowEditForm)
                templateVersion.FlowEditFormConfiguration = configuration;
            else
                templateVersion.FlowFormConfiguration = configuration;
        }

        public virtual void UpdateFormConfiguration(TemplateVersion templateVersion, DataAccessContext context)
        {
            UpdateTemplateVersionForm(templateVersion.TemplateId, templateVersion.Id, FormType.FlowForm, templateVersion.FlowFormConfiguration, context);
            UpdateTemplateVersionForm(templateVersion.TemplateId, templateVersion.Id, FormType.FlowEditForm, templateVersion.FlowEditFormConfiguration, context);
        }

        /// <summary>
        /// Stores the version's form of that type.
        /// </summary>
        protected virtual void UpdateTemplateVersionForm(Guid templateId, Guid versionId, FormType formType, FormConfiguration formConfiguration, DataAccessContext context)
        {
            // FormColumn yields one of two fixed names, which is joined into the text; only the
            // value is a parameter. A null configuration stores NULL.
            DataAccessHelper.ExecuteNonQuery("UPDATE template_version SET " + FormColumn(formType) + " = @form WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "form", ToXml(formConfiguration)), DataAccessHelper.CreateParameter(context, "id", versionId));
        }

        /// <summary>
        /// The column of the version's row that holds the form of that type: the edit form's, or the start form's.
        /// </summary>
        private static string FormColumn(FormType formType)
        {
            return formType == FormType.FlowEditForm ? "flow_edit_form_config" : "flow_form_config";
        }

        private static string ToXml(FormConfiguration configuration)
        {
            return configuration == null ? null : Qframework.Common.SerializationUtility.ObjectToXmlString(ToMessage(configuration));
        }

        /// <summary>
        /// Null in gives null out.
        /// </summary>
        public static FormConfigurationMessage ToMessage(FormConfiguration configuration)
        {
            if (configuration == null)
                return null;
            return new FormConfigurationMessage
            {
                CustomFormId = configuration.CustomForm == null ? Guid.Empty : configuration.CustomForm.Id,
                Scope = string.IsNullOrEmpty(configuration.Scope) ? null : Qframework.Common.SerializationUtility.XmlToObject<ScopeMessage>(configuration.Scope),
                ValidationMappings = configuration.ValidationMappings.Select(v => v.Validation).ToList(),
            };
        }

        /// <summary>
        /// Stores one step of the version in place of its row, or as a new row; a step without an id
        /// is given a new one.
        /// </summary>
        public virtual void UpdateTemplateStep(TemplateVersion templateVersion, TemplateStep step, DataAccessContext context)
        {
            // The new id is written back to the step, so the addressee rows below and the caller
            // both use it.
            if (step.Id == Guid.Empty)
                step.Id = Guid.NewGuid();
            // An upsert on id. The WHERE on tenant_id leaves another tenant's row with that id
            // unchanged, and then no row is written.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step (id, tenant_id, version_id, step_class_id, name, description, configuration, graphic_configuration, responses, scope, " +
                                             "parent_step_id, stage_id, referenced_worklet_id, custom_form_id, sends_notifications) VALUES (@id, @tenant, @version, @class, @name, @description, @configuration, " +
                                             "@graphic, @responses, @scope, @parent, @stage, @worklet, @form, @notifications) ON CONFLICT (id) DO UPDATE SET version_id = EXCLUDED.version_id, " +
                                             "step_class_id = EXCLUDED.step_class_id, name = EXCLUDED.name, description = EXCLUDED.description, configuration = EXCLUDED.configuration, " +
                                             "graphic_configuration = EXCLUDED.graphic_configuration, responses = EXCLUDED.responses, scope = EXCLUDED.scope, parent_step_id = EXCLUDED.parent_step_id, " +
                                             "stage_id = EXCLUDED.stage_id, referenced_worklet_id = EXCLUDED.referenced_worklet_id, custom_form_id = EXCLUDED.custom_form_id, sends_notifications = EXCLUDED.sends_notifications " +
                                             "WHERE template_step.tenant_id = EXCLUDED.tenant_id", context,
                DataAccessHelper.CreateParameter(context, "id", step.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "version", templateVersion.Id),
                DataAccessHelper.CreateParameter(context, "class", step.TemplateStepClassId), DataAccessHelper.CreateParameter(context, "name", step.Name),
                DataAccessHelper.CreateParameter(context, "description", step.Description), DataAccessHelper.CreateParameter(context, "configuration", step.Configuration),
                DataAccessHelper.CreateParameter(context, "graphic", step.GraphicConfiguration), DataAccessHelper.CreateParameter(context, "responses", step.Responses),
                DataAccessHelper.CreateParameter(context, "scope", step.Scope), DataAccessHelper.CreateParameter(context, "parent", Nullable(step.ParentStepId)),
                DataAccessHelper.CreateParameter(context, "stage", Nullable(step.StageId)), DataAccessHelper.CreateParameter(context, "worklet", Nullable(step.ReferencedWorkletId)),
                DataAccessHelper.CreateParameter(context, "form", Nullable(step.CustomFormId)), DataAccessHelper.CreateParameter(context, "notifications", step.SendsNotifications));
            // Addressees are replaced in full. position is the list index, counting from 0, and
            // FillSteps orders by it.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_step_addressee WHERE step_id = @step", context, DataAccessHelper.CreateParameter(context, "step", step.Id));
            for (int position = 0; position < step.AddresseeRoles.Count; position++)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step_addressee (step_id, position, role_id) VALUES (@step, @position, @role)", context,
                    DataAccessHelper.CreateParameter(context, "step", step.Id), DataAccessHelper.CreateParameter(context, "position", position),
                    DataAccessHelper.CreateParameter(context, "role", step.AddresseeRoles[position]));
        }

        public virtual void FillStepValidations(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context)
        {
            throw new NotSupportedException("Template validations are not stored yet.");
        }

        public virtual List<TemplateWorklet> GetReferencedWorkletsRecursive(Guid templateId, Guid versionId, DataAccessContext context)
        {
            throw new NotSupportedException("Template worklets come with the flows area.");
        }

        /// <summary>
        /// The working copy of the version; null when it has none or it is not a version's.
        /// </summary>
        public virtual TemplateVersionTempRequestResponse GetTemplateVersionTemp(Guid versionId, DataAccessContext context)
        {
            return Packages.GetPackageTemp(versionId, context) as TemplateVersionTempRequestResponse;
        }

        public virtual void UpdateTemplateVersionTemp(TemplateVersionTempRequestResponse templateVersionTemp, DataAccessContext context)
        {
            Packages.UpdatePackageTemp(templateVersionTemp, context);
        }

        /// <summary>
        /// Whether a connection leaves the step from the connector of that name.
        /// </summary>
        public virtual bool HasOutputConnectorTypeDefined(TemplateStepBase currentStep, string errorConnectorName, DataAccessContext readContext)
        {
            // True when at least one connection matches; ExecuteScalar gives null when none does.
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM template_step_connection WHERE tenant_id = @tenant AND from_step_id = @step AND from_connector = @connector", readContext,
                DataAccessHelper.CreateParameter(readContext, "tenant", TenantId), DataAccessHelper.CreateParameter(readContext, "step", currentStep.Id),
                DataAccessHelper.CreateParameter(readContext, "connector", errorConnectorName)) != null;
        }

        #endregion
}
}
