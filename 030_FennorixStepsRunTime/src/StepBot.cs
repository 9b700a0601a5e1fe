using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Steps.Configuration;
using Parameter = Fennorix.Steps.Configuration.Scripting.Parameter;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// The notification that tells a bot of a new job: the job's keys and the values of the bot's
    /// parameters, each mapped to the flow's data, a template parameter or a value.
    /// </summary>
    public static class StepBot
    {
        [Serializable]
        public class BotJobNotification
        {
            public Guid BotId { get; set; }

            public Guid FlowId { get; set; }

            public Guid FlowStepId { get; set; }

            public List<Parameter> Parameters { get; set; } = new List<Parameter>();
        }

        public static BotJobNotification CreateNotification(Guid botId, List<IntegrationParameterMapping> parameterMappings, List<TemplateIntegrationParameter> botParameters, FlowStep step, List<TemplateParameter> templateParameters)
        {
            var notification = new BotJobNotification { BotId = botId, FlowId = step.FlowId, FlowStepId = step.Id };
            foreach (IntegrationParameterMapping mapping in parameterMappings)
            {
                string value = mapping.Value;
                if (mapping.ParameterSourceId != Guid.Empty)
                    value = step.Flow?.FindData(mapping.ParameterSourceId)?.Values.Select(v => v.Value).FirstOrDefault();
                else if (mapping.TemplateParameterId != Guid.Empty)
                    value = templateParameters.Find(p => p.Id == mapping.TemplateParameterId)?.Value;
                notification.Parameters.Add(new Parameter { Name = botParameters.Find(p => p.Id == mapping.IntegrationParameterId)?.Name, Value = value });
            }
            return notification;
        }

        /// <summary>
        /// Sends the notification over NServiceBus, which is not in this build (its package is
        /// under a commercial licence): the step that sends it fails.
        /// </summary>
        public static void SendNotification(string queuePath, BotJobNotification notification)
        {
            throw new NotSupportedException("NServiceBus is not in the build: " + queuePath);
        }
    }
}
