/*
 * Holds the validated meeting data that EventScheduler passes to its Graph request methods. It has
 * the same fields as EmailDataDTO, except that start and end are strings already formatted for
 * Graph, left empty when an update keeps the times unchanged.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public class MeetingManager
    {
        public string ClientID { get; set; }

        public string ClientSecretID { get; set; }

        public string TenantID { get; set; }

        public string Subject { get; set; }

        public string Content { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string Location { get; set; }

        public bool? IsOnlineMeeting { get; set; }

        public List<string> EmailAttendees { get; set; }

        public string OrganizerEmail { get; set; }

        public string CancellationComment { get; set; }

        public string MeetingID { get; set; }
    }
}
