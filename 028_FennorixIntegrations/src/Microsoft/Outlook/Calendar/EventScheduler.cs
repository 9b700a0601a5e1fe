/*
 * Creates, updates and cancels Outlook calendar events through Microsoft Graph for an organizer
 * mailbox. Each public operation validates an EmailDataDTO and copies it into a MeetingManager
 * with the dates formatted as strings. It then hands that to a private *Request method, which
 * builds a Graph client and request body and calls the IOutlookConectionClient. Blocking wrappers
 * run the async versions on the thread pool. Validation failures throw FunctionalException before
 * any network call, and Graph authentication and service failures are rethrown as
 * FunctionalException, while anything else inside the request step becomes a TechnicalException.
 */
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.Events.Item.Cancel;
using Microsoft.IdentityModel.Tokens;
using Fennorix.Integrations.Properties;
using Qframework.Common;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public class EventScheduler
    {
        /// <summary>
        /// The 'T' is copied literally, so no offset or zone is written. Half past two in the
        /// afternoon ends in 'T14:30:00'.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss";

        /// <summary>
        /// Supplies the Graph client and performs the create, update and cancel calls. It can be
        /// injected through the second constructor so that the Graph calls can be replaced.
        /// </summary>
        private IOutlookConectionClient _outlookConectionClient;

        public EventScheduler()
        {
            _outlookConectionClient = new OutlookConectionClient();
        }

        public EventScheduler(IOutlookConectionClient outlookConectionClient)
        {
            _outlookConectionClient = outlookConectionClient;
        }

        /// <summary>
        /// Blocks on the async version, so a failure surfaces wrapped in an AggregateException
        /// rather than as the FunctionalException itself.
        /// </summary>
        public string ScheduleMeeting(EmailDataDTO emailDataDTO) => Task.Run(async () => await ScheduleMeetingAsync(emailDataDTO)).Result;

        public async Task<string> ScheduleMeetingAsync(EmailDataDTO emailDataDTO)
        {
            // The checks run in this order, so a bad organizer address is reported before any
            // attendee or date problem.
            ValidateEmail(emailDataDTO.OrganizerEmail);
            // Mutates the caller's list by removing null and empty entries before validation. A
            // list of only blank entries becomes empty, and then no attendees are sent.
            // Whitespace-only entries are kept and go to ValidateEmail.
            DeleteEmptySpacesFromAttendeesList(emailDataDTO.EmailAttendees);
            ValidateAttendeesEmails(emailDataDTO.EmailAttendees);
            ValidateDates(emailDataDTO.StartDate, emailDataDTO.EndDate);
            // The DateTime is formatted as it is, with no conversion, and GenerateRequestBody
            // labels it UTC, so callers must pass UTC clock times.
            string formattedDateTimeStart = emailDataDTO.StartDate.ToString(DateTimeFormat);
            string formattedDateTimeEnd = emailDataDTO.EndDate.ToString(DateTimeFormat);
            MeetingManager meetingManager = new MeetingManager
            {
                ClientID = emailDataDTO.ClientID,
                ClientSecretID = emailDataDTO.ClientSecretID,
                TenantID = emailDataDTO.TenantID,
                Subject = emailDataDTO.Subject,
                Content = emailDataDTO.Content,
                StartDate = formattedDateTimeStart,
                EndDate = formattedDateTimeEnd,
                Location = emailDataDTO.Location,
                IsOnlineMeeting = emailDataDTO.IsOnlineMeeting,
                EmailAttendees = emailDataDTO.EmailAttendees,
                OrganizerEmail = emailDataDTO.OrganizerEmail
            };
            return await this.CreateMeetingRequest(meetingManager);
        }

        /// <summary>
        /// Blocks like ScheduleMeeting, with failures wrapped in AggregateException.
        /// </summary>
        public void UpdateMeeting(EmailDataDTO emailDataDTO) => Task.Run(async () => await UpdateMeetingAsync(emailDataDTO)).Wait();

        public async Task UpdateMeetingAsync(EmailDataDTO emailDataDTO)
        {
            // These stay empty when no date is given, and GenerateRequestBody then leaves Start
            // and End out of the body.
            string formattedDateTimeStart = string.Empty;
            string formattedDateTimeEnd = string.Empty;

            ValidateMeetingID(emailDataDTO.MeetingID);
            ValidateEmail(emailDataDTO.OrganizerEmail);
            DeleteEmptySpacesFromAttendeesList(emailDataDTO.EmailAttendees);
            ValidateAttendeesEmails(emailDataDTO.EmailAttendees);
            
            // Dates are optional on update. Both at MinValue skips them, but if only one is set,
            // ValidateDates throws because the other is still MinValue.
            if((emailDataDTO.StartDate != DateTime.MinValue) || (emailDataDTO.EndDate != DateTime.MinValue))
            {
                ValidateDates(emailDataDTO.StartDate, emailDataDTO.EndDate);
                formattedDateTimeStart = emailDataDTO.StartDate.ToString(DateTimeFormat);
                formattedDateTimeEnd = emailDataDTO.EndDate.ToString(DateTimeFormat);
            }
            
            MeetingManager meetingManager = new MeetingManager
            {
                ClientID = emailDataDTO.ClientID,
                ClientSecretID = emailDataDTO.ClientSecretID,
                TenantID = emailDataDTO.TenantID,
                Subject = emailDataDTO.Subject,
                Content = emailDataDTO.Content,
                StartDate = formattedDateTimeStart,
                EndDate = formattedDateTimeEnd,
                Location = emailDataDTO.Location,
                IsOnlineMeeting = emailDataDTO.IsOnlineMeeting,
                EmailAttendees = emailDataDTO.EmailAttendees,
                OrganizerEmail = emailDataDTO.OrganizerEmail,
                MeetingID = emailDataDTO.MeetingID
            };
            await this.UpdateMeetingRequest(meetingManager);
        }

        /// <summary>
        /// Uses the same blocking pattern as UpdateMeeting.
        /// </summary>
        public void CancelMeeting(EmailDataDTO emailDataDTO) => Task.Run(async () => await CancelMeetingAsync(emailDataDTO)).Wait();

        public async Task CancelMeetingAsync(EmailDataDTO emailDataDTO)
        {
            // Cancellation needs only the ID and the organizer; attendees and dates are not
            // checked.
            ValidateMeetingID(emailDataDTO.MeetingID);
            ValidateEmail(emailDataDTO.OrganizerEmail);
            MeetingManager meetingManager = new MeetingManager
            {
                ClientID = emailDataDTO.ClientID,
                ClientSecretID = emailDataDTO.ClientSecretID,
                TenantID = emailDataDTO.TenantID,
                CancellationComment = emailDataDTO.CancellationComment,
                MeetingID = emailDataDTO.MeetingID,
                OrganizerEmail = emailDataDTO.OrganizerEmail
            };
            await CancelMeetingRequest(meetingManager);
        }

        /// <summary>
        /// Update and cancel call this first, so a request without a target event stops before any
        /// Graph client is built.
        /// </summary>
        private static void ValidateMeetingID(string meetingId)
        {
            if (meetingId.IsNullOrEmpty())
            {
                throw new FunctionalException(string.Format(Properties.Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.OutlookMeetingID));
            }
        }

        /// <summary>
        /// Returns true for any non-empty list. An empty attendee list leaves Attendees out of the
        /// request body instead of sending an empty list.
        /// </summary>
        private bool HaveAttendeesChanged(List<string> attendeesEmail)
        {
            return attendeesEmail.Count > 0;
        }

        private void ValidateEmail(string email)
        {
            if (!EmailHelper.IsValidEmail(email))
            {
                throw new FunctionalException(Resources.InvalidEmail);
            }
        }

        /// <summary>
        /// Stops at the first invalid address, which throws the same InvalidEmail
        /// FunctionalException as the organizer check.
        /// </summary>
        private void ValidateAttendeesEmails(List<string> emails)
        {
            foreach (string email in emails)
            {
                this.ValidateEmail(email);
            }
        }

        private void DeleteEmptySpacesFromAttendeesList(List<string> emails)
        {
            emails.RemoveAll(string.IsNullOrEmpty);
        }

        private void ValidateDates(DateTime startDate, DateTime endDate)
        {
            // Rejects a missing start, a missing end, and any range where the end is not strictly
            // after the start, so equal times throw.
            if (endDate == DateTime.MinValue || startDate == DateTime.MinValue || endDate <= startDate)
            {
                throw new FunctionalException(Resources.InvalidDateRange);
            }
        }

        /// <summary>
        /// Returns the ID that Graph assigns to the new event; update and cancel later need it as
        /// MeetingID.
        /// </summary>
        private async Task<string> CreateMeetingRequest(MeetingManager meetingManager)
        {
            // The client is built outside the try, so an exception from building it is not mapped
            // to the FunctionalException or TechnicalException below.
            var graphClient = _outlookConectionClient.CreateGraphClient(meetingManager);

            try
            {
                Event requestBody = GenerateRequestBody(meetingManager);

                var result = await _outlookConectionClient.CreateEventClient(meetingManager, graphClient, requestBody);

                return result.Id;
                
            }
            catch (Azure.Identity.AuthenticationFailedException)
            {
                // Credential failures are reported as invalid connection data.
                throw new FunctionalException(Resources.InvalidConnectionData);
            }
            catch (global::Microsoft.Graph.ServiceException)
            {
                // Errors returned by Graph are reported as invalid process data.
                throw new FunctionalException(Resources.InvalidProcessDataValue);
            }
            catch (Exception ex)
            {
                // Any other failure, including one from building the body, is wrapped with the
                // original kept as the inner exception.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }

        private async Task UpdateMeetingRequest(MeetingManager meetingManager)
        {
            var graphClient = _outlookConectionClient.CreateGraphClient(meetingManager);

            try
            {
                Event requestBody = GenerateRequestBody(meetingManager);

                await _outlookConectionClient.UpdateEventClient(meetingManager, graphClient, requestBody);
            }
            catch (Azure.Identity.AuthenticationFailedException)
            {
                throw new FunctionalException(Resources.InvalidConnectionData);
            }
            catch (global::Microsoft.Graph.ServiceException)
            {
                throw new FunctionalException(Resources.InvalidProcessDataValue);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }

        private async Task CancelMeetingRequest(MeetingManager meetingManager)
        {
            var graphClient = _outlookConectionClient.CreateGraphClient(meetingManager);

            try
            {
                // Graph's cancel action carries only the comment, and a null CancellationComment
                // is assigned unchanged.
                CancelPostRequestBody requestBody = new CancelPostRequestBody()
                {
                    Comment = meetingManager.CancellationComment,
                };

                await _outlookConectionClient.CancelEventClient(meetingManager, graphClient, requestBody);
            }
            catch (Azure.Identity.AuthenticationFailedException)
            {
                throw new FunctionalException(Resources.InvalidConnectionData);
            }
            catch (global::Microsoft.Graph.ServiceException)
            {
                throw new FunctionalException(Resources.InvalidProcessDataValue);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, ex);
            }
        }

        /// <summary>
        /// Builds the event body shared by create and update. Content, dates, location and
        /// attendees are set only when non-empty, so an update sends just those of them that the
        /// caller filled.
        /// </summary>
        private Event GenerateRequestBody(MeetingManager meetingManager)
        {
            // Every request turns off time proposals and names Teams for Business as the online
            // meeting provider. Subject and IsOnlineMeeting are copied even when null.
            var requestBody = new Event()
            {
                AllowNewTimeProposals = false,
                OnlineMeetingProvider = OnlineMeetingProviderType.TeamsForBusiness,
                IsOnlineMeeting = meetingManager.IsOnlineMeeting,
                Subject = meetingManager.Subject
            };
            if (!string.IsNullOrEmpty(meetingManager.Content))
            {
                // Content is always sent as HTML.
                requestBody.Body = new ItemBody
                {
                    ContentType = BodyType.Html,
                    Content = meetingManager.Content,
                };
            }
            if (!string.IsNullOrEmpty(meetingManager.StartDate))
            {
                requestBody.Start = new DateTimeTimeZone
                {
                    DateTime = meetingManager.StartDate,
                    TimeZone = "UTC",
                };
            }
            if (!string.IsNullOrEmpty(meetingManager.EndDate))
            {
                requestBody.End = new DateTimeTimeZone
                {
                    DateTime = meetingManager.EndDate,
                    TimeZone = "UTC",
                };
            }
            if (!string.IsNullOrEmpty(meetingManager.Location))
            {
                requestBody.Location = new Location
                {
                    DisplayName = meetingManager.Location,
                };
            }

            if (this.HaveAttendeesChanged(meetingManager.EmailAttendees))
            {
                requestBody.Attendees = GetAttendees(meetingManager);
            }

            return requestBody;
        }

        /// <summary>
        /// Marks every attendee as Required and uses the text before the first '@' as the display
        /// name. An address without '@' makes IndexOf return -1 and Substring throw
        /// ArgumentOutOfRangeException, which CreateMeetingRequest or UpdateMeetingRequest turns
        /// into a TechnicalException.
        /// </summary>
        private static List<global::Microsoft.Graph.Models.Attendee> GetAttendees(MeetingManager meetingManager)
        {
            return meetingManager.EmailAttendees
                .Select(email => new global::Microsoft.Graph.Models.Attendee
                {
                    EmailAddress = new EmailAddress
                    {
                        Address = email,
                        Name = email.Substring(0, email.IndexOf('@')),
                    },
                    Type = AttendeeType.Required
                })
                .ToList();
        }
    }
}
