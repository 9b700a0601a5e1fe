using System.Web.Http;
using Fennorix.API.Common;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Licenses;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's AI assistant (AIAssistant/..., AiAssistant/...): the tenant's status
    /// before a generation, and each generation the designer tried with the AI functions, recorded.
    /// </summary>
    public class AIAssistantController : BaseController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public string Status()
        {
            return new AIAssistantAction(ActionId).GetStatus();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void GenerationConfirmation(AITemplateGenerationConfirmationMessage message)
        {
            new AIAssistantAction(ActionId).ConfirmGeneration(message);
        }
    }
}
