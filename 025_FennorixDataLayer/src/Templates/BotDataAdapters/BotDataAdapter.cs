using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.BotDataAdapters
{
    /// <summary>
    /// The bots packages declare; their jobs are the flows area's (BotJobDataAdapter).
    /// </summary>
    public class BotDataAdapter : PackageItemDataAdapter<Bot>
    {
        public List<Bot> GetBots(PackageBase packageBase, DataAccessContext context)
        {
            return GetItems(packageBase.Id, context);
        }

        public List<Bot> GetParentsBots(PackageBase packageBase, DataAccessContext context)
        {
            return GetParentsItems(packageBase, context);
        }
    }
}
