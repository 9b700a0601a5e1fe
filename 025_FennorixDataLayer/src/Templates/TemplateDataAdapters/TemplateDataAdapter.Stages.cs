using System;
using System.Data;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer.Templates.TemplateStageDataAdapters;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.TemplateDataAdapters
{
    /// <summary>
    /// The stages of templates one by one.
    /// </summary>
    public partial class TemplateDataAdapter : ITemplateStageDataAdapter
    {
        /// <summary>
        /// Explicit implementation, reached only through IDataAdapter&lt;TemplateStage&gt;.
        /// </summary>
        void IDataAdapter<TemplateStage>.Fill(TemplateStage entity, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT name, description, stage_order, duration, expected_time, maximum_time FROM template_stage WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", entity.Id)))
            {
                // Throws when no stage with this id exists in the tenant.
                if (!reader.Read())
                    throw new ObjectNotFoundException("TemplateStage " + entity.Id);
                entity.Name = reader.GetString(0);
                entity.Description = reader.IsDBNull(1) ? null : reader.GetString(1);
                entity.Order = reader.GetInt32(2);
                // A NULL duration stays null and is not read as 0.
                entity.Duration = reader.IsDBNull(3) ? (int?)null : reader.GetInt32(3);
                entity.ExpectedTime = reader.IsDBNull(4) ? null : reader.GetString(4);
                entity.MaximumTime = reader.IsDBNull(5) ? null : reader.GetString(5);
            }
        }

        /// <summary>
        /// Deletes only the stage row in this tenant.
        /// </summary>
        void IDataAdapter<TemplateStage>.Drop(TemplateStage entity, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_stage WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", entity.Id));
        }

        public virtual void FillAddressees(TemplateStage templateStage, bool isExpectedTime, DataAccessContext context)
        {
            // Always throws.
            throw new NotSupportedException("A stage's addressees are not stored.");
        }
    }
}
