/*
 * Declares data access for Bot records and their jobs. It lists bots per package or parent
 * packages and reads, updates and drops the BotJob tied to a FlowStep. It also lists active jobs
 * per bot or per bot and flow, and searches bots by name within given package ids.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Templates.BotDataAdapters
{
    public interface IBotDataAdapter: IDataAdapter<Bot>
    {
        [ConnectionHandling(ConnectionState.Close)]
        List<Bot> GetBots(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Same argument as GetBots above; the name points to the package's parents.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<Bot> GetParentsBots(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Jobs are looked up and dropped by FlowStep, while UpdateBotJob takes the BotJob itself.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        BotJob GetBotJob(FlowStep flowStep, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void UpdateBotJob(BotJob job, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void DropBotJob(FlowStep flowStep, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<BotJob> GetActiveBotJobs(Bot bot, DataAccessContext context);

        /// <summary>
        /// Narrows GetActiveBotJobs above to one Flow.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<BotJob> GetActiveBotJobsByFlow(Bot bot, Flow flow, DataAccessContext context);

        /// <summary>
        /// packagesToSearch limits the name search to the given package ids.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<Bot> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
