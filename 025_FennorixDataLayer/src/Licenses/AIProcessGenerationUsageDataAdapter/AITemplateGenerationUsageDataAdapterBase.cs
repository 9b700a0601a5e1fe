/*
 * Abstract base for AI template generation usage adapters. It leaves both recording and credit
 * counting to subclasses and keeps a tenant id per instance.
 */
using System;
using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter
{
    internal abstract class AITemplateGenerationUsageDataAdapterBase : IAITemplateGenerationUsageDataAdapter
    {
        private Guid tenantId;

        public abstract int GetUsedAICredits(DataAccessContext context);

        public abstract void RegisterAITemplateGeneration(AITemplateGenerationRegistry aiTemplateGenerationRegistry, DataAccessContext context);
    }
}
