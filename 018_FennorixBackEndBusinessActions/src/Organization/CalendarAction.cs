using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// The working calendars of the session's tenant.
    /// </summary>
    public class CalendarAction : BaseActionWithSession
    {
        public CalendarAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public CalendarMessage GetCalendars(VoidRequest req)
        {
            var message = new CalendarMessage();
            using (var context = new DataAccessContext())
            {
                foreach (Calendar calendar in DataAdapterFactory.Instance.GetCalendarDataAdapter(TenantId).GetCalendars(context))
                {
                    CalendarMessage.CalendarRow row = message.Calendar.NewCalendarRow();
                    // The message row holds the id as a string.
                    row.CalendarId = calendar.Id.ToString();
                    row.Name = calendar.Name;
                    row.Description = calendar.Description;
                    row.IsDefault = calendar.IsDefault;
                    row.WorkingDays = calendar.WorkingDays;
                    message.Calendar.AddCalendarRow(row);
                }
            }
            return message;
        }

        public List<CalendarModel> GetCalendarsModel()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetCalendarDataAdapter(TenantId).GetCalendars(context).Select(ToModel).ToList();
            }
        }

        /// <summary>
        /// Stores the calendar; one without an id is created. An empty name is refused.
        /// </summary>
        public Guid UpdateCalendar(CalendarModel model)
        {
            OrganizationAction.RequireName(model.Name);
            var calendar = new Calendar
            {
                Id = model.CalendarId == Guid.Empty ? Guid.NewGuid() : model.CalendarId,
                Name = model.Name,
                Description = model.Description,
                IsDefault = model.IsDefault,
                WorkingDays = model.WorkingDays
            };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetCalendarDataAdapter(TenantId).Save(calendar, context);
            }
            return calendar.Id;
        }

        /// <summary>
        /// Deletes the calendars; the ones left are returned.
        /// </summary>
        public List<CalendarModel> DeleteCalendarsModel(List<SimpleCalendarModel> calendars)
        {
            using (var context = new DataAccessContext())
            {
                var adapter = DataAdapterFactory.Instance.GetCalendarDataAdapter(TenantId);
                // Each calendar is dropped on its own, with only its Id set. An empty list drops
                // nothing and still returns the current calendars.
                foreach (SimpleCalendarModel calendar in calendars)
                    adapter.Drop(new Calendar { Id = calendar.CalendarId }, context);
            }
            // Read in a new context, after the drops' context is disposed.
            return GetCalendarsModel();
        }

        private static CalendarModel ToModel(Calendar calendar)
        {
            return new CalendarModel { CalendarId = calendar.Id, Name = calendar.Name, Description = calendar.Description, IsDefault = calendar.IsDefault, WorkingDays = calendar.WorkingDays };
        }
    }
}
