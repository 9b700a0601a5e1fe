using System;
using System.Data;
using Fennorix.BusinessLayer.Templates;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// Reads what the flow run time needs of a template version: its data items, its steps with
    /// their run-time class and configuration, and the connections between them (packages-area
    /// tables template_version, template_data, template_step, template_step_class, template_step_addressee,
    /// template_step_connection).
    /// </summary>
    public class TemplateRunTimeDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual TemplateVersion GetTemplateVersion(Guid templateVersionId, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = templateVersionId };
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT template_id, name FROM template_version WHERE id = @version", context,
                DataAccessHelper.CreateParameter(context, "version", templateVersionId)))
            {
                if (!reader.Read())
                    throw new Qframework.Common.Exceptions.ObjectNotFoundException(templateVersionId.ToString());
                version.Template = new Template(reader.GetGuid(0));
                version.Name = reader.IsDBNull(1) ? null : reader.GetString(1);
            }
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, name, data_type, multiple, control_type FROM template_data WHERE template_version_id = @version ORDER BY name", context,
                DataAccessHelper.CreateParameter(context, "version", templateVersionId)))
            {
                while (reader.Read())
                {
                    version.Data.Add(new TemplateData
                    {
                        Id = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        DataType = Type.GetType(reader.GetString(2), true),
                        Multiple = reader.GetBoolean(3),
                        ControlType = (Qframework.Common.ControlType)reader.GetInt32(4)
                    });
                }
            }
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT s.id, s.name, s.description, s.template_step_class_id, c.class_name, s.configuration_xml, s.parent_template_step_id " +
                "FROM template_step s JOIN template_step_class c ON c.id = s.template_step_class_id WHERE s.template_version_id = @version", context,
                DataAccessHelper.CreateParameter(context, "version", templateVersionId)))
            {
                while (reader.Read())
                {
                    var step = new TemplateStep
                    {
                        Id = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        Description = reader.IsDBNull(2) ? null : reader.GetString(2),
                        TemplateStepClassId = reader.GetGuid(3),
                        StepClass = reader.GetString(4),
                        Configuration = reader.IsDBNull(5) ? null : reader.GetString(5)
                    };
                    if (!reader.IsDBNull(6))
                        step.ParentStep = new TemplateStep { Id = reader.GetGuid(6) };
                    version.Steps.Add(step);
                }
            }
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT a.template_step_id, a.template_role_id FROM template_step_addressee a " +
                "JOIN template_step s ON s.id = a.template_step_id WHERE s.template_version_id = @version ORDER BY a.position", context,
                DataAccessHelper.CreateParameter(context, "version", templateVersionId)))
            {
                while (reader.Read())
                {
                    TemplateStep step = version.FindStep(reader.GetGuid(0));
                    if (step != null)
                        step.AddresseeRoles.Add(reader.GetGuid(1));
                }
            }
            foreach (TemplateStep step in version.Steps)
            {
                if (step.ParentStep != null)
                    step.ParentStep = version.FindStep(step.ParentStep.Id) ?? step.ParentStep;
            }
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, from_template_step_id, from_connector_id, to_template_step_id, is_default, is_error " +
                "FROM template_step_connection WHERE template_version_id = @version", context,
                DataAccessHelper.CreateParameter(context, "version", templateVersionId)))
            {
                while (reader.Read())
                {
                    version.Connections.Add(new TemplateStepConnection
                    {
                        Id = reader.GetGuid(0),
                        FromTemplateStepId = reader.GetGuid(1),
                        FromTemplateStepConnectorId = reader.IsDBNull(2) ? null : reader.GetString(2),
                        ToTemplateStepId = reader.GetGuid(3),
                        IsDefault = reader.GetBoolean(4),
                        IsError = reader.GetBoolean(5)
                    });
                }
            }
            return version;
        }
    }
}
