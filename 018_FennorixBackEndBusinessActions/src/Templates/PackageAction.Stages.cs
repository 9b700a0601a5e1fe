using System;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// A template's stages: a stage added after the others, and the calendar they follow.
    /// </summary>
    public partial class PackageAction
    {
        /// <summary>
        /// Adds the stage after the others (a stage saved again is replaced): to the working copy of a checked-out template, which its check-in stores, else to the template.
        /// </summary>
        public TemplateRequestResponse AddTemplateStage(Guid templateId, TemplateStageMessage stage)
        {
            using (var context = new DataAccessContext())
            {
                var template = (Template)this.LoadPackage(templateId, context);
                var workingCopy = this.Packages.GetPackageTemp(templateId, context) as TemplateRequestResponse;
                if (workingCopy != null)
                {
                    // a stage saved again takes its own place
                    var index = workingCopy.Stages.FindIndex(s => s.Id == stage.Id);
                    stage.Id = stage.Id == Guid.Empty ? Guid.NewGuid() : stage.Id;
                    stage.Order = index < 0 ? workingCopy.Stages.Count : workingCopy.Stages[index].Order;
                    if (index < 0)
                        workingCopy.Stages.Add(stage);
                    else
                        workingCopy.Stages[index] = stage;
                    this.Packages.UpdatePackageTemp(workingCopy, context);
                    return this.GetTemplateStages(new SimpleTemplateRequestResponse { PackageId = templateId });
                }
                var adapter = DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId);
                adapter.FillStages(template, context);
                template.Stages.Add(new TemplateStage { Id = stage.Id == Guid.Empty ? Guid.NewGuid() : stage.Id, Name = stage.Name, Description = stage.Description, Order = template.Stages.Count, Duration = stage.Duration,
                    ExpectedTime = stage.ExpectedTime, MaximumTime = stage.MaximumTime });
                adapter.UpdateStages(template, context);
            }
            return this.GetTemplateStages(new SimpleTemplateRequestResponse { PackageId = templateId });
        }

        /// <summary>
        /// The calendar the template's stages follow; without one, a calendar named after the template is created and linked.
        /// </summary>
        public Guid GetOrCreateLinkToCalendar(Guid templateId, Guid calendarId)
        {
            using (var context = new DataAccessContext())
            {
                var template = (Template)this.LoadPackage(templateId, context);
                if (calendarId == Guid.Empty)
                    calendarId = template.StageCalendarId != Guid.Empty ? template.StageCalendarId : new CalendarAction(this.ActionGuid).UpdateCalendar(new CalendarModel { Name = template.Name });
                DataAccessHelper.ExecuteNonQuery("UPDATE template SET stage_calendar_id = @calendar WHERE id = @id", context,
                    DataAccessHelper.CreateParameter(context, "calendar", calendarId), DataAccessHelper.CreateParameter(context, "id", templateId));
            }
            return calendarId;
        }
    }
}
