/*
 * Carries the caller's input for creating, updating or cancelling an Outlook calendar event, with
 * the Microsoft Graph app credentials (client, secret, tenant) kept next to the meeting details.
 * Its three static factories fill only the fields each operation reads. EventScheduler validates
 * the object and copies it into a MeetingManager, turning the dates into strings. Dates stay as
 * DateTime here, and DateTime.MinValue marks a date that was not given.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public class EmailDataDTO
    {
        public string ClientID { get; set; }

        public string ClientSecretID { get; set; }

        public string TenantID { get; set; }

        public string Subject { get; set; }
        
        public string Content { get; set; }

        /// <summary>
        /// ForCancelMeeting leaves this at DateTime.MinValue. For an update, both dates at MinValue
        /// mean the event's times are not sent.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Location { get; set; }

        public bool? IsOnlineMeeting { get; set; }
        
        /// <summary>
        /// Must not be null for create and update, because EventScheduler removes null or empty
        /// entries from this list in place.
        /// </summary>
        public List<string> EmailAttendees { get; set; }
        
        public string OrganizerEmail { get; set; }

        public string CancellationComment { get; set; }
        
        public string MeetingID { get; set; }

        /// <summary>
        /// Leaves MeetingID and CancellationComment null. IsOnlineMeeting is always set, since the
        /// parameter is a non-nullable bool.
        /// </summary>
        public static EmailDataDTO ForCreateMeeting(DateTime startDate, DateTime endDate, string clientID, string clientSecretID, string tenantID, string subject, string content, string location, bool isOnlineMeeting, List<string> emailAttendees, string organizerEmail)
        {
            return new EmailDataDTO
            {
                ClientID = clientID,
                ClientSecretID = clientSecretID,
                TenantID = tenantID,
                Subject = subject,
                Content = content,
                StartDate = startDate,
                EndDate = endDate,
                Location = location,
                IsOnlineMeeting = isOnlineMeeting,
                EmailAttendees = emailAttendees,
                OrganizerEmail = organizerEmail
            };
        }

        /// <summary>
        /// Fills the same fields as ForCreateMeeting plus MeetingID, which UpdateMeetingAsync
        /// requires to be non-empty.
        /// </summary>
        public static EmailDataDTO ForUpdateMeeting(DateTime startDate, DateTime endDate, string clientID, string clientSecretID, string tenantID, string subject, string content, string location, bool isOnlineMeeting, List<string> emailAttendees, string organizerEmail, string meetingID)
        {
            return new EmailDataDTO 
            {
                ClientID = clientID,
                ClientSecretID = clientSecretID,
                TenantID = tenantID,
                Subject = subject,
                Content = content,
                StartDate = startDate,
                EndDate = endDate,
                Location = location,
                IsOnlineMeeting = isOnlineMeeting,
                EmailAttendees = emailAttendees,
                OrganizerEmail = organizerEmail,
                MeetingID = meetingID
            };
        }

        /// <summary>
        /// Sets only the credentials, organizer, comment and ID. Attendees stay null and the dates
        /// stay at MinValue, and CancelMeetingAsync never reads them.
        /// </summary>
        public static EmailDataDTO ForCancelMeeting(string clientID, string clientSecretID, string tenantID, string comment, string organizerEmail, string meetingID)
        {
            return new EmailDataDTO
            {
                ClientID = clientID,
                ClientSecretID = clientSecretID,
                TenantID = tenantID,
                OrganizerEmail = organizerEmail,
                CancellationComment = comment,
                MeetingID = meetingID
            };
        }
    }
}
