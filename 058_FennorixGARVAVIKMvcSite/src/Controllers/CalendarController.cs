/*
 * Serves the admin calendar screens and their JSON endpoints, handing loading, deletion and saving
 * to CalendarActions and wrapping results with ControllersHelper. The page actions render the
 * shared calendar body partial view, with either a list view model or a single-calendar properties
 * view model. The JSON actions return serialized ok or error envelopes. Saving first runs
 * ValidateConfiguration and reaches CalendarActions.SaveCalendarConfiguration only when validation
 * returns no messages. Validation checks for a name, the order of the shifts on each labor day and
 * duplicate holiday dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.GARVAVIK.Mvc.Site.ViewModels;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.Menu;
using Fennorix.GARVAVIK.Mvc.Site.Handlers;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers;
using Fennorix.BusinessLayer.Models.NLP;
using Fennorix.Common;
using Qframework.Web.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Fennorix.GARVAVIK.Mvc.Site.Client.Actions;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers {
    public class CalendarController : GARVAVIKController {
        /// <summary>
        /// Collects user-facing error messages instead of throwing; an empty list means the
        /// configuration may be saved.
        /// </summary>
        private List<string> ValidateConfiguration(CalendarModel configuration) {
            List<string> response = new List<string>();

            // A null model adds one message and returns at once, so the later checks never
            // dereference it.
            if (configuration == null) {
                response.Add(Qframework.Web.Mvc.Properties.Resources.InvalidConfiguration);
                return response;
            }

            if (String.IsNullOrEmpty(configuration.Name)) {
                response.Add(String.Format(Qframework.Web.Mvc.Properties.Resources.PropertyRequired, Qframework.Web.Mvc.Properties.Resources.Name));
            }

            // The loop stops at the first bad day, so it adds at most one shift message however
            // many days fail.
            for (int i = 0; i < configuration.LaborDays.Count; i++) {
                // Each shift time is placed on today's date so that only the time of day is
                // compared; the date part of the stored values plays no role.
                DateTime startFirstShift = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, configuration.LaborDays[i].FirstShiftStart.Hour, configuration.LaborDays[i].FirstShiftStart.Minute, configuration.LaborDays[i].FirstShiftStart.Second);
                DateTime endFirstShift = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, configuration.LaborDays[i].FirstShiftEnd.Hour, configuration.LaborDays[i].FirstShiftEnd.Minute, configuration.LaborDays[i].FirstShiftEnd.Second);
                DateTime startSecondShift = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, configuration.LaborDays[i].SecondShiftStart.Hour, configuration.LaborDays[i].SecondShiftStart.Minute, configuration.LaborDays[i].SecondShiftStart.Second);
                DateTime endSecondShift = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, configuration.LaborDays[i].SecondShiftEnd.Hour, configuration.LaborDays[i].SecondShiftEnd.Minute, configuration.LaborDays[i].SecondShiftEnd.Second);
                // Requires start1 <= end1 <= start2 <= end2, and equal neighbours pass. For
                // example, a first shift of 08:00–13:00 with a second shift of 12:00–17:00 fails
                // because 13:00 is later than 12:00.
                if (startFirstShift.CompareTo(endFirstShift) > 0 ||
                    endFirstShift.CompareTo(startSecondShift) > 0 ||
                    startSecondShift.CompareTo(endSecondShift) > 0) {

                    response.Add(Resources.SomeOfTheSchedulesAreOverlappedOrNotConfiguredCorrectly);
                    break;
                }
            }

            // Pairwise check over the holidays; on the first duplicate valid becomes false, and
            // the inner break plus the outer loop condition end both loops, so at most one message
            // is added.
            bool valid = true;
            for (int i = 0; i < configuration.Holidays.Count && valid; i++) {
                DateTime i_date = configuration.Holidays[i];
                for (int j = i + 1; j < configuration.Holidays.Count; j++) {
                    DateTime j_date = configuration.Holidays[j];
                    // The comparison uses the full DateTime value, so two entries on the same day
                    // with different times do not count as duplicates.
                    valid = DateTime.Compare(i_date, j_date) != 0;
                    if (!valid) {
                        response.Add(Resources.HolidaysWithSameDate);
                        break;
                    }
                }
            }

            return response;
        }

        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetCalendars() {
            List<CalendarModel> response = await CalendarActions.GetCalendars();
            return Content(ControllersHelper.SerializeOkJson(this, response), MimeTypes.TextJson);
        }

        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.Admin)]
        public async Task<ActionResult> ShowCalendars() {
            List<CalendarModel> calendars = await CalendarActions.GetCalendars();
            CalendarsViewModel viewModel = new CalendarsViewModel(calendars);
            return PartialView(Constants.Views.CalendarBody, viewModel);
        }

        [ToolOperationAuthorize(ToolOperation.Admin)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> DeleteCalendars(List<CalendarModel> items) {
            List<CalendarModel> response = await CalendarActions.DeleteCalendars(items);
            return Content(ControllersHelper.SerializeOkJson(this, response), MimeTypes.TextJson);
        }

        [ToolOperationAuthorize(ToolOperation.Admin)]
        [HttpGet]
        public async Task<ActionResult> ShowCalendarProperties(Guid? calendarId) {
            // With no id, a new model filled with default values is shown for creating a calendar;
            // otherwise the stored calendar is loaded for editing.
            CalendarModel calendarModel = calendarId == null
                ? new CalendarModel(addDefaultValues: true)
                : await CalendarActions.GetCalendar(calendarId.Value);

            // Uses the same partial view as the list; PanelType tells it to render the properties
            // panel.
            var viewModel = new CalendarViewModel(calendarModel) {
                PanelType = PanelType.Properties
            };
            return PartialView(Constants.Views.CalendarBody, viewModel);
        }

        [ToolOperationAuthorize(ToolOperation.Admin)]
        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ContentResult> SaveCalendarConfiguration(CalendarModel calendarConfiguration) {
            List<string> errors = ValidateConfiguration(calendarConfiguration);
            // Errors return in an error envelope with an empty message and the message list, and
            // nothing is saved.
            if (errors.Count > 0) {
                return Content(ControllersHelper.SerializeErrorJson(this, string.Empty, errors), MimeTypes.TextJson);
            }
            // The Guid returned by the save goes back to the client in the ok envelope.
            Guid response = await CalendarActions.SaveCalendarConfiguration(calendarConfiguration);
            return Content(ControllersHelper.SerializeOkJson(this, response), MimeTypes.TextJson);
        }
    }
}
