using System;
using Fennorix.BusinessLayer.License;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter
{
    /// <summary>
    /// A tenant's AI template generations in portable SQL; each successful one uses a credit.
    /// </summary>
    internal class AITemplateGenerationUsageDataAdapter : AITemplateGenerationUsageDataAdapterBase
    {
        /// <summary>
        /// This must be set before use: every query filters on it or writes it.
        /// </summary>
        public Guid TenantId { get; set; }

        public override int GetUsedAICredits(DataAccessContext context)
        {
            // Status is stored and compared as the enum member's name, so renaming Success changes
            // which rows count.
            return Convert.ToInt32(OrganizationSql.Scalar("SELECT count(*) FROM ai_template_generation WHERE tenant_id = @tenant AND status = @status", context,
                "tenant", TenantId, "status", AITemplateGenerationStatus.Success.ToString()));
        }

        public override void RegisterAITemplateGeneration(AITemplateGenerationRegistry aiTemplateGenerationRegistry, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO ai_template_generation (tenant_id, template_id, user_id, prompt, status, generated_at) " +
                                    "VALUES (@tenant, @template, @user, @prompt, @status, @at)", context, "tenant", TenantId,
                "template", aiTemplateGenerationRegistry.TemplateId, "user", aiTemplateGenerationRegistry.UserId, "prompt", aiTemplateGenerationRegistry.Prompt,
                "status", aiTemplateGenerationRegistry.Status.ToString(), "at", aiTemplateGenerationRegistry.Date == default(DateTime) ? DateTime.UtcNow : aiTemplateGenerationRegistry.Date);
        }
    }
}
