using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.SessionManagement;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// Packages, templates and their versions, through the back end's package operations.
    /// </summary>
    public partial class PackageActions : BPMActions
    {
        public PackageActions()
        {
        }

        public PackageActions(BPMSessionManager sessionManager) : base(sessionManager)
        {
        }

        public List<TemplatePatternModel> GetSimpleTemplatePatterns()
        {
            // Each pattern response becomes one model through TemplatePatternModel.FromResponse,
            // keeping the order the back end returns.
            return SessionManager.Connector.Get<List<TemplatePatternResponse>>("GetTemplatePatterns").Select(TemplatePatternModel.FromResponse).ToList();
        }

        public bool IsAIAssistantEnabled()
        {
            // Nothing here caches the answer, so every call asks the back end again.
            return SessionManager.Connector.Get<bool>("IsAIAssistantEnabled");
        }
    }
}
