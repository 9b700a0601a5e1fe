using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Steps.Configuration;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// A template's stages and the calendar they follow, a working copy's parameters and the package itself.
    /// </summary>
    public partial class PackageActions
    {
        public async Task<List<TemplateStageModel>> GetTemplateStages(Guid? packageId, Guid templateId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return ToStageModels(await SessionManager.Connector.GetAsync<TemplateRequestResponse>("GetTemplateStages", new { templateId }), templateId);
        }

        /// <summary>
        /// Adds the stage after the template's others; gives the template's stages.
        /// </summary>
        public List<TemplateStageModel> AddTemplateStage(Guid? packageId, Guid containerId, TemplateStageModel stage)
        {
            return ToStageModels(SessionManager.Connector.Post<TemplateRequestResponse>("AddTemplateStage", new { templateId = containerId, stage = ToStageMessage(stage) }), containerId);
        }

        public Task<Guid> GetOrCreateLinkToCalendar(Guid containerId, Guid calendarId)
        {
            return SessionManager.Connector.PostAsync<Guid>("GetOrCreateLinkToCalendar", new { templateId = containerId, calendarId });
        }

        /// <summary>
        /// The parameters of the working copy of the container (or of the package, without one).
        /// </summary>
        public async Task<List<TemplateParameterModel>> GetFlowTemplateFieldCollection(Guid? packageId, Guid containerId)
        {
            return (await GetPackageTemp(containerId == Guid.Empty ? packageId.Value : containerId)).TemplateParameters;
        }

        public Task<PackageModel> GetPackage(Guid? packageId)
        {
            return GetPackageTemp(packageId.GetValueOrDefault());
        }

        private static List<TemplateStageModel> ToStageModels(TemplateRequestResponse response, Guid templateId)
        {
            return response.Stages.OrderBy(s => s.Order).Select(s => new TemplateStageModel { Id = s.Id, ContainerId = templateId, Name = s.Name, Description = s.Description, CalendarId = response.StageCalendarId,
                ExpectedTime = ToTimeInfo(s.ExpectedTime), MaximumTime = ToTimeInfo(s.MaximumTime) }).ToList();
        }

        /// <summary>
        /// A stage as the back end's message, its times as their TimeInfo's XML.
        /// </summary>
        private static TemplateStageMessage ToStageMessage(TemplateStageModel stage, int order = 0)
        {
            return new TemplateStageMessage { Id = stage.Id, Name = stage.Name, Description = stage.Description, Order = order,
                ExpectedTime = stage.ExpectedTime == null ? null : Qframework.Common.SerializationUtility.ObjectToXmlString(stage.ExpectedTime),
                MaximumTime = stage.MaximumTime == null ? null : Qframework.Common.SerializationUtility.ObjectToXmlString(stage.MaximumTime) };
        }

        private static TimeInfo ToTimeInfo(string xml)
        {
            return string.IsNullOrEmpty(xml) ? null : Qframework.Common.SerializationUtility.XmlToObject<TimeInfo>(xml);
        }
    }
}
