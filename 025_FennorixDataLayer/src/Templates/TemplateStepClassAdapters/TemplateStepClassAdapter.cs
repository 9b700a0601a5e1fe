using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateStepClassAdapters
{
    /// <summary>
    /// The step and integration classes a tenant's templates can use, and their assemblies, in
    /// portable SQL: the installation's and the tenant's own.
    /// </summary>
    public partial class TemplateStepClassAdapter : GenericDataAdapter<Fennorix.BusinessLayer.Templates.TemplateStepClass>, AssemblyDataAdapters.IAssemblyDataAdapter
    {
        /// <summary>
        /// Holds the installation's classes (null tenant_id) and the tenant's own, sorted by
        /// friendly name. Empty when there are none.
        /// </summary>
        public List<TemplateStepClassResponse.TemplateClass> GetStepClasses(DataAccessContext context)
        {
            var classes = new List<TemplateStepClassResponse.TemplateClass>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, friendly_name, assembly_name, design_type_name, is_bpmn, is_start, is_end, is_user_interactive, is_stage_bound " +
                "FROM template_step_class WHERE tenant_id IS NULL OR tenant_id = @tenant ORDER BY friendly_name", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId)))
            {
                // The ordinals follow the SELECT list, so reordering the columns means reordering
                // these reads. The id, the names and the flags are read with no null check.
                while (reader.Read())
                    classes.Add(new TemplateStepClassResponse.TemplateClass
                    {
                        TemplateStepClassId = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        AssemblyName = reader.GetString(2),
                        DesignTypeName = Text(reader, 3),
                        IsBpmn = reader.GetBoolean(4),
                        IsStart = reader.GetBoolean(5),
                        IsEnd = reader.GetBoolean(6),
                        IsUserInteractive = reader.GetBoolean(7),
                        IsStageBound = reader.GetBoolean(8),
                    });
            }
            return classes;
        }

        public List<TemplateIntegrationClassResponse.TemplateIntegrationClass> GetIntegrationClasses(DataAccessContext context)
        {
            var classes = new List<TemplateIntegrationClassResponse.TemplateIntegrationClass>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, friendly_name, assembly_name, assembly_version, design_type_name, design_view_name " +
                "FROM template_integration_class WHERE tenant_id IS NULL OR tenant_id = @tenant ORDER BY friendly_name", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId)))
            {
                // The ordinals follow the SELECT list here too. Only the version and the two
                // design names may be NULL.
                while (reader.Read())
                    classes.Add(new TemplateIntegrationClassResponse.TemplateIntegrationClass
                    {
                        TemplateIntegrationClassId = reader.GetGuid(0),
                        FriendlyName = reader.GetString(1),
                        AssemblyName = reader.GetString(2),
                        AssemblyVersion = Text(reader, 3),
                        DesignTypeName = Text(reader, 4),
                        DesignViewName = Text(reader, 5),
                    });
            }
            return classes;
        }

        /// <summary>
        /// The content of the assembly of that name, the tenant's own before the installation's;
        /// null when there is none.
        /// </summary>
        public byte[] GetAssembly(string name, DataAccessContext context)
        {
            // NULLS LAST puts the tenant's row, which has a set tenant_id, ahead of the
            // installation's null one, and LIMIT 1 keeps it. With no row, ExecuteScalar gives
            // null, and the cast passes it through.
            return (byte[])DataAccessHelper.ExecuteScalar("SELECT content FROM template_assembly WHERE name = @name AND (tenant_id IS NULL OR tenant_id = @tenant) " +
                                                          "ORDER BY tenant_id NULLS LAST LIMIT 1", context,
                DataAccessHelper.CreateParameter(context, "name", name), DataAccessHelper.CreateParameter(context, "tenant", TenantId));
        }

        /// <summary>
        /// Stores the tenant's assembly of that name, replacing its earlier content.
        /// </summary>
        public void PutAssembly(string assemblyName, byte[] content, string version, DataAccessContext context)
        {
            // Delete and insert in one command. Only the tenant's row of that name matches
            // tenant_id = @tenant, so the installation's row stays. A tenant with no earlier row
            // just gets the insert.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_assembly WHERE name = @name AND tenant_id = @tenant; " +
                                             "INSERT INTO template_assembly (name, tenant_id, content, version) VALUES (@name, @tenant, @content, @version)", context,
                DataAccessHelper.CreateParameter(context, "name", assemblyName), DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "content", content), DataAccessHelper.CreateParameter(context, "version", version));
        }

        private static string Text(IDataReader reader, int i)
        {
            // DBNull becomes null for the optional text columns.
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }
    }
}
