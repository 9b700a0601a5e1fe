using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter
{
    /// <summary>
    /// Records AI template generations and reports the AI credits a tenant has used: the contract
    /// for counting AI template generations.
    /// </summary>
    public interface IAITemplateGenerationUsageDataAdapter
    {
        /// <summary>
        /// Records one generation. Each call records it in the tenant's usage data, which the used-credit count
        /// is read from.
        /// </summary>
        void RegisterAITemplateGeneration(AITemplateGenerationRegistry aiTemplateGenerationRegistry, DataAccessContext context);

        /// <summary>
        /// Gets the used AI Credits: returns the credits already spent.
        /// </summary>
        /// <param name="context">The context.</param>
        int GetUsedAICredits(DataAccessContext context);
    }
}
