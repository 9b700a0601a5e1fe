using System;
using Fennorix.BusinessLayer.License;
using Fennorix.BusinessLayer.Messages.Licenses;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The AI assistant of the process designer: whether the tenant may generate templates with it
    /// (the AI credits of its active licences less those its generations used) and each generation
    /// it tried, recorded with its outcome.
    /// </summary>
    public class AIAssistantAction : BaseActionWithSession
    {
        public const string Activated = "Activated";
        public const string Deactivated = "Deactivated";
        public const string NotEnoughCredits = "NotEnoughCredits";

        public AIAssistantAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// Activated while credits are left; NotEnoughCredits once generations used them; Deactivated where no licence gives any.
        /// </summary>
        public string GetStatus()
        {
            using (var context = new DataAccessContext())
            {
                if (DataAdapterFactory.Instance.GetLicenseDataAdapter(TenantId).GetAvailableAICredits(context) > 0)
                    return Activated;
                return DataAdapterFactory.Instance.GetAITemplateGenerationUsageDataAdapter(TenantId).GetUsedAICredits(context) > 0 ? NotEnoughCredits : Deactivated;
            }
        }

        public void ConfirmGeneration(AITemplateGenerationConfirmationMessage message)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetAITemplateGenerationUsageDataAdapter(TenantId).RegisterAITemplateGeneration(new AITemplateGenerationRegistry
                {
                    TemplateId = message.TemplateId, UserId = UserId, Prompt = message.Prompt, Status = message.Status, Date = DateTime.UtcNow
                }, context);
            }
        }
    }
}
