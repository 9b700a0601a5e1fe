using System;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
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
    }
}
