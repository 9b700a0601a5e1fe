using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer.Flows.FlowStepDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.BotDataAdapters
{
    /// <summary>
    /// The bots packages declare, and their jobs (the flows area's table bot_job), one a flow step.
    /// </summary>
    public class BotDataAdapter : PackageItemDataAdapter<Bot>, IBotDataAdapter
    {
        public List<Bot> GetBots(PackageBase packageBase, DataAccessContext context)
        {
            return GetItems(packageBase.Id, context);
        }

        /// <summary>
        /// Reads a bot from a row of the Oracle schema's BOTTEMPLATES, its XML fields selected under their column names.
        /// </summary>
        protected static void ReadBot(Bot bot, IDataReader reader)
        {
            // ID and CONTAINER_ID must hold GUID text, or the Guid constructor throws.
            bot.Id = new Guid(Convert.ToString(reader["ID"]));
            bot.Name = Convert.ToString(reader["NAME"]);
            bot.Description = reader["DESCRIPTION"] as string;
            // A NULL executor becomes Guid.Empty.
            bot.ExecutableBy = reader["EXECUTABLE_BY"] is string executableBy ? new Guid(executableBy) : Guid.Empty;
            bot.PackageId = new Guid(Convert.ToString(reader["CONTAINER_ID"]));
            // A NULL column leaves Parameters as it was. Each Parameter element needs an Id
            // attribute holding GUID text, since a missing one passes null to the Guid
            // constructor.
            if (reader["PARAMETERS"] is string parameters)
                bot.Parameters = System.Xml.Linq.XElement.Parse(parameters).Elements("Parameter")
                    .Select(p => new TemplateIntegrationParameter { Id = new Guid((string)p.Attribute("Id")), Name = (string)p.Attribute("Name") }).ToList();
            if (reader["NOTIFICATION"] is string notification)
                bot.Notification = Qframework.Common.SerializationUtility.XmlToObject<BotNotification>(notification);
            bot.Scope = XmlElementOf(reader["SCOPE"] as string);
            bot.Timeout = XmlElementOf(reader["TIMEOUT"] as string);
        }

        /// <summary>
        /// Null XML gives a null element; malformed XML throws from LoadXml.
        /// </summary>
        private static System.Xml.XmlElement XmlElementOf(string xml)
        {
            if (xml == null)
                return null;
            var document = new System.Xml.XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        public virtual List<Bot> GetParentsBots(PackageBase packageBase, DataAccessContext context)
        {
            return GetParentsItems(packageBase, context);
        }

        private BotJobDataAdapter Jobs
        {
            // A new adapter on each use, carrying this adapter's tenant.
            get { return new BotJobDataAdapter { TenantId = TenantId }; }
        }

        /// <summary>
        /// The tuple holds flow, step, bot, status and message, in that order.
        /// </summary>
        private static BotJob ToJob(Tuple<Guid, Guid, Guid, BotJobStatus, string> job)
        {
            return new BotJob(new FlowStep { FlowId = job.Item1, FlowStepId = job.Item2 }, new Bot { Id = job.Item3 }, job.Item4) { Message = job.Item5 };
        }

        public BotJob GetBotJob(FlowStep flowStep, DataAccessContext context)
        {
            object botId = DataAccessHelper.ExecuteScalar("SELECT bot_id FROM bot_job WHERE tenant_id = @tenant AND flow_step_id = @step", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "step", flowStep.Id));
            // A job exists only when the lookup yields a Guid; no row or a NULL bot gives null.
            return botId is Guid ? ToJob(Jobs.Get(flowStep.FlowId, flowStep.Id, (Guid)botId, context)) : null;
        }

        /// <summary>
        /// Stores the job's status and message, adding the job the first time.
        /// </summary>
        public void UpdateBotJob(BotJob job, DataAccessContext context)
        {
            // The insert stores the status only, so the status update always follows to write the
            // message as well.
            if (Jobs.Get(job.Step.FlowId, job.Step.Id, job.Bot.Id, context) == null)
                Jobs.Insert(job.Step.FlowId, job.Step.Id, job.Bot.Id, job.Status, context);
            Jobs.UpdateStatus(job.Step.FlowId, job.Step.Id, job.Bot.Id, job.Status, job.Message, context);
        }

        public void DropBotJob(FlowStep flowStep, DataAccessContext context)
        {
            // Removes every job of the step for this tenant, whatever its bot.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM bot_job WHERE tenant_id = @tenant AND flow_step_id = @step", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "step", flowStep.Id));
        }

        public List<BotJob> GetActiveBotJobs(Bot bot, DataAccessContext context)
        {
            return Jobs.GetActive(bot.Id, null, context).Select(ToJob).ToList();
        }

        public List<BotJob> GetActiveBotJobsByFlow(Bot bot, Flow flow, DataAccessContext context)
        {
            return Jobs.GetActive(bot.Id, flow.Id, context).Select(ToJob).ToList();
        }
    }
}
