/*
 * Forwards bot list requests to a BotAction that is built anew from ActionId on each property
 * read. Both methods pass the whole package request through and return the action's list
 * unchanged: one for the package's own bots and one for its inherited bots.
 */
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class BotActionGateway : BaseGateway
    {
        BotAction BotAction { get { return new BotAction(ActionId); } }

        public List<BotMessage> GetBots(SimplePackageRequestResponse req)
        {
            return BotAction.GetBots(req);
        }

        public List<BotMessage> GetInheritedBots(SimplePackageRequestResponse req)
        {
            return BotAction.GetInheritedBots(req);
        }
    }
}
