using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector.
    /// </summary>
    public class CalendarActions : WebActions
    {
        public CalendarActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<CalendarModel>> GetCalendars() => SessionManager.Connector.GetAsync<List<CalendarModel>>("GetCalendars", null);

        /// <summary>
        /// All calendars are fetched and filtered here. The result is null when no calendar has the
        /// id.
        /// </summary>
        public async Task<CalendarModel> GetCalendar(Guid calendarId) => (await GetCalendars()).FirstOrDefault(calendar => calendar.CalendarId == calendarId);

        /// <summary>
        /// A null list is sent as an empty one.
        /// </summary>
        public Task<List<CalendarModel>> DeleteCalendars(List<CalendarModel> items) => SessionManager.Connector.PutAsync<List<CalendarModel>>("DeleteCalendars", items ?? new List<CalendarModel>());

        public Task<Guid> SaveCalendarConfiguration(CalendarModel calendar) => SessionManager.Connector.PostAsync<Guid>("UpdateCalendar", calendar);
    }
}
