using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter
{
    /// <summary>
    /// Records AI template generations and reports the AI credits a tenant has used.
    /// </summary>
    public interface IAITemplateGenerationUsageDataAdapter
    {
        /// <summary>
        /// Each call records one generation in the tenant's usage data, which the used-credit count
        /// is read from.
        /// </summary>
        void RegisterAITemplateGeneration(AITemplateGenerationRegistry aiTemplateGenerationRegistry, DataAccessContext context);

        /// <summary>
        /// Gets the used AI Credits.
        /// </summary>
        /// <param name="context">The context.</param>
        int GetUsedAICredits(DataAccessContext context);
    }
}
