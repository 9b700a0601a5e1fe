using System;
using System.Collections.Generic;
using System.Data;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.DataLayer;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Fennorix.DataLayer.Welsato
{
    /// <summary>
    /// The Welsato store of a tenant in portable SQL.
    /// </summary>
    public class WelsatoDataAdapter : IWelsatoDataAdapter
    {
        /// <summary>
        /// Both queries end in an open WHERE clause with a trailing space, so callers append "AND
        /// …" or "ORDER BY …". Columns 0–4 are the same in both, which lets ReadProcedure read
        /// either one.
        /// </summary>
        private const string Procedures = "SELECT p.id, p.name, p.description, p.is_enabled, p.section_id FROM welsato_procedure p WHERE p.tenant_id = @tenant_id ";

        private const string Versions = "SELECT p.id, p.name, p.description, p.is_enabled, p.section_id, v.id, v.name, v.fennorix_template_id, v.fennorix_version_id, "
            + "v.default_node_id, v.use_fiee_if_available, v.autogenerate_name, v.autogenerate_description "
            + "FROM welsato_procedure_version v JOIN welsato_procedure p ON p.id = v.procedure_id WHERE p.tenant_id = @tenant_id ";

        public Guid TenantId { get; set; }

        public List<ActuationTemplateMessage> GetActuationTemplates(bool withVersions, DataAccessContext context)
        {
            var templates = new List<ActuationTemplateMessage>();
            using (IDataReader reader = Query("SELECT id, name FROM welsato_actuation_template WHERE tenant_id = @tenant_id ORDER BY name", context))
                while (reader.Read())
                    templates.Add(new ActuationTemplateMessage { Id = reader.GetGuid(0), Name = reader.GetString(1), Versions = withVersions ? new List<ActuationTemplateVersionMessage>() : null });
            if (!withVersions)
                return templates;

            // Each version's template must already be in the list. Find otherwise returns null and
            // the Versions access throws. Versions are added in name order within each template.
            using (IDataReader reader = Query("SELECT v.actuation_template_id, v.id, v.name FROM welsato_actuation_template_version v "
                + "JOIN welsato_actuation_template t ON t.id = v.actuation_template_id WHERE t.tenant_id = @tenant_id ORDER BY v.name", context))
                while (reader.Read())
                    templates.Find(t => t.Id == reader.GetGuid(0)).Versions.Add(new ActuationTemplateVersionMessage { Id = reader.GetGuid(1), Name = reader.GetString(2) });
            return templates;
        }

        public List<ProcedureDataMessage> GetProcedureData(DataAccessContext context)
        {
            var data = new List<ProcedureDataMessage>();
            using (IDataReader reader = Query("SELECT id, name FROM welsato_procedure_data WHERE tenant_id = @tenant_id ORDER BY name", context))
                while (reader.Read())
                    data.Add(new ProcedureDataMessage { Id = reader.GetGuid(0), Name = reader.GetString(1) });
            return data;
        }

        public List<ProcedureMessage> GetProcedures(bool withVersions, DataAccessContext context)
        {
            var procedures = new List<ProcedureMessage>();
            using (IDataReader reader = Query(Procedures + "ORDER BY p.name", context))
                while (reader.Read())
                    procedures.Add(ReadProcedure(reader));
            if (!withVersions)
                return procedures;

            // Versions lists are created only when versions are requested; otherwise they are left
            // as constructed.
            procedures.ForEach(p => p.Versions = new List<ProcedureVersionMessage>());
            using (IDataReader reader = Query(Versions + "ORDER BY v.name", context))
                while (reader.Read())
                {
                    ProcedureVersionMessage version = ReadVersion(reader);
                    // Replaces the procedure read from the version row with the listed instance,
                    // so all versions of a procedure share one object.
                    version.Procedure = procedures.Find(p => p.Id == version.Procedure.Id);
                    version.Procedure.Versions.Add(version);
                }
            return procedures;
        }

        public List<ProcedureSubClassMessage> GetProcedureSubClasses(Guid procedureId, DataAccessContext context)
        {
            var subClasses = new List<ProcedureSubClassMessage>();
            using (IDataReader reader = Query("SELECT s.id, s.name, s.description, s.is_enabled FROM welsato_procedure_subclass s JOIN welsato_procedure p ON p.id = s.procedure_id "
                + "WHERE p.tenant_id = @tenant_id AND p.id = @id ORDER BY s.name", context, procedureId))
                while (reader.Read())
                    subClasses.Add(new ProcedureSubClassMessage(reader.GetGuid(0), reader.GetString(1), reader.IsDBNull(2) ? string.Empty : reader.GetString(2), reader.GetBoolean(3)));
            return subClasses;
        }

        public ProcedureVersionMessage GetProcedureVersion(Guid procedureId, Guid versionId, DataAccessContext context)
        {
            // An empty versionId selects the procedure's default version. Otherwise the version is
            // looked up by its id alone, and procedureId is ignored.
            using (IDataReader reader = versionId == Guid.Empty
                ? Query(Versions + "AND p.id = @id AND v.id = p.default_version_id", context, procedureId)
                : Query(Versions + "AND v.id = @id", context, versionId))
                return reader.Read() ? ReadVersion(reader) : null;
        }

        public ActuationMessage GetActuationTemplateVersion(Guid versionId, DataAccessContext context)
        {
            using (IDataReader reader = Query("SELECT t.id, t.name, t.description, v.name FROM welsato_actuation_template_version v "
                + "JOIN welsato_actuation_template t ON t.id = v.actuation_template_id WHERE t.tenant_id = @tenant_id AND v.id = @id", context, versionId))
                return !reader.Read() ? null : new ActuationMessage
                {
                    ActuationTemplateId = reader.GetGuid(0),
                    ActuationTemplateName = reader.GetString(1),
                    ActuationTemplateDescription = reader.IsDBNull(2) ? null : reader.GetString(2),
                    ActuationTemplateVersionId = versionId,
                    ActuationTemplateVersionName = reader.GetString(3)
                };
        }

        public void FillLayout(Guid versionId, InteractionMessage message, DataAccessContext context)
        {
            using (IDataReader reader = Query("SELECT l.data_id, l.line_block FROM welsato_layout l JOIN welsato_procedure_data d ON d.id = l.data_id "
                + "WHERE d.tenant_id = @tenant_id AND l.version_id = @id ORDER BY l.position", context, versionId))
                while (reader.Read())
                {
                    var data = new DataMessageBase { DataId = reader.GetGuid(0) };
                    // A NULL line_block puts the data directly on the message. Otherwise the data
                    // joins the line with that block, which is created the first time the block
                    // appears, and rows keep their position order. For example, rows (d1, NULL),
                    // (d2, "A"), (d3, "A") give Data [d1] and one line "A" holding [d2, d3].
                    if (reader.IsDBNull(1))
                    {
                        message.Data.Add(data);
                        continue;
                    }
                    string lineBlock = reader.GetString(1);
                    // Lines already on the message with the same block are reused, not duplicated.
                    DataLineMessage line = message.Lines.Find(l => l.LineBlock == lineBlock);
                    if (line == null)
                        message.Lines.Add(line = new DataLineMessage { LineBlock = lineBlock });
                    line.Data.Add(data);
                }
        }

        private IDataReader Query(string sql, DataAccessContext context, Guid id = default(Guid))
        {
            IDataParameter tenant = DataAccessHelper.CreateParameter(context, "tenant_id", TenantId);
            // @id is bound only when the SQL text contains it. When no id is passed it is
            // Guid.Empty.
            return DataAccessHelper.ExecuteReaderQuery(sql, context, !sql.Contains("@id") ? new[] { tenant } : new[] { tenant, DataAccessHelper.CreateParameter(context, "id", id) });
        }

        private static ProcedureMessage ReadProcedure(IDataReader reader)
        {
            return new ProcedureMessage
            {
                Id = reader.GetGuid(0),
                Name = reader.GetString(1),
                Description = reader.IsDBNull(2) ? null : reader.GetString(2),
                IsEnabled = reader.GetBoolean(3),
                SectionId = reader.IsDBNull(4) ? Guid.Empty : reader.GetGuid(4)
            };
        }

        private static ProcedureVersionMessage ReadVersion(IDataReader reader)
        {
            return new ProcedureVersionMessage
            {
                Procedure = ReadProcedure(reader),
                Id = reader.GetGuid(5),
                Name = reader.GetString(6),
                FennorixTemplateId = reader.IsDBNull(7) ? Guid.Empty : reader.GetGuid(7),
                FennorixVersionId = reader.IsDBNull(8) ? Guid.Empty : reader.GetGuid(8),
                DefaultNodeId = reader.IsDBNull(9) ? Guid.Empty : reader.GetGuid(9),
                UseFieeIfAvailable = reader.GetBoolean(10),
                AutogenerateName = reader.IsDBNull(11) ? null : reader.GetString(11),
                AutogenerateDescription = reader.IsDBNull(12) ? null : reader.GetString(12)
            };
        }
    }
}
