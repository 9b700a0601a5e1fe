using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter
{
    /// <summary>
    /// Contract for counting AI template generations.
    /// </summary>
    public interface IAITemplateGenerationUsageDataAdapter
    {
        /// <summary>
        /// Returns the credits already spent.
        /// </summary>
        int GetUsedAICredits(DataAccessContext context);
        /// <summary>
        /// Records one generation.
        /// </summary>
        void RegisterAITemplateGeneration(AITemplateGenerationRegistry details, DataAccessContext context);
    }
}
