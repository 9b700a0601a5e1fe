/*
 * Answers a package's bots as messages: each call opens its own data-access context, reads the
 * bots through the session tenant's bot data adapter, and maps each one to a message with the same
 * private helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The bots a package declares, and those of the packages above it.
    /// </summary>
    public class BotAction : BaseActionWithSession
    {
        public BotAction(Guid actionId)
            : base(actionId)
        {
        }

        public List<BotMessage> GetBots(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // The Package is built from the id alone, and ConvertAll maps the package's own
                // bots while the context is still open.
                return DataAdapterFactory.Instance.GetBotDataAdapter(TenantId).GetBots(new Package(req.PackageId), context).ConvertAll(ToMessage);
            }
        }

        /// <summary>
        /// The bots of the package and of every package above it, the package's own first.
        /// </summary>
        public List<BotMessage> GetInheritedBots(SimplePackageRequestResponse req)
        {
            var bots = DataAdapterFactory.Instance.GetBotDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var package = new Package(req.PackageId);
                // Select is deferred, so ToList runs inside the using and builds the list while
                // the context is still open.
                return bots.GetBots(package, context).Concat(bots.GetParentsBots(package, context)).Select(ToMessage).ToList();
            }
        }

        private static BotMessage ToMessage(Bot bot)
        {
            return new BotMessage { Id = bot.Id, Name = bot.Name, Description = bot.Description, ExecutableBy = bot.ExecutableBy };
        }
    }
}
