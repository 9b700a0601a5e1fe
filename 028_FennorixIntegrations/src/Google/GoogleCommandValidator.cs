/*
 * Checks Google commands and collects a FunctionalException for each rule that fails. Each
 * Validate overload adds to the shared Errors list without stopping early. ThrowErrorsIfExist then
 * throws every collected error in one IntegrationAggregateException. Callers must therefore call
 * Validate before ThrowErrorsIfExist.
 */
namespace Fennorix.Integrations.Google
{
    using global::Fennorix.Integrations.Common;
    using global::Fennorix.Integrations.Google.Calendar;
    using global::Fennorix.Integrations.Properties;
    using global::Qframework.Common;
    using global::Qframework.Common.Exceptions;
    using global::Microsoft.IdentityModel.Tokens;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class GoogleCommandValidator
    {
        /// <summary>
        /// The list lives as long as the validator, so every Validate call on the same instance
        /// adds to the same list.
        /// </summary>
        private readonly List<FunctionalException> Errors = new List<FunctionalException>();
        public GoogleCommandValidator()
        {
        }

        public bool HasErrors()
        {
            return Errors.Count > 0;
        }

        public void ThrowErrorsIfExist()
        {
            if (HasErrors())
            {
                // The aggregate carries both the joined messages and the individual exceptions.
                throw new IntegrationAggregateException(
                    GetErrorMessages(), Errors);
            }
        }

        private string GetErrorMessages()
        {
            var errorMessage = string.Empty;
           
            foreach (var error in Errors)
            {
                // Each message ends with a newline, trailing one included. For example, errors A
                // and B give "A", newline, "B", newline.
                errorMessage += error.Message + Environment.NewLine;
            }

            return errorMessage;
        }

        /// <summary>
        /// Create and update apply the same four checks. Every check runs, so one command can yield
        /// several errors.
        /// </summary>
        public void Validate(CreateEventCommand command)
        {
            ValidateConnectionAttributes(command.GetConnectionAttributes());
            ValidateDates(command.Start, command.End);
            ValidateOrganizerEmail(command.OrganizerEmail);
            VaidateListOfEmails(command.EmailAttendees);
        }

        public void Validate(UpdateEventCommand command)
        {
            ValidateConnectionAttributes(command.GetConnectionAttributes());
            ValidateDates(command.Start, command.End);
            ValidateOrganizerEmail(command.OrganizerEmail);
            VaidateListOfEmails(command.EmailAttendees);

            // Update also needs the id of the event to read and overwrite.
            if (command.EventId.IsNullOrEmpty())
            {
                Errors.Add(new FunctionalException(Resources.GoogleEventIdNotValid));
            }
        }

        /// <summary>
        /// Delete checks no dates or attendees, only the connection, the organizer and the event
        /// id.
        /// </summary>
        public void Validate(DeleteEventCommand command)
        {
            ValidateConnectionAttributes(command.GetConnectionAttributes());
            ValidateOrganizerEmail(command.OrganizerEmail);

            if (command.EventId.IsNullOrEmpty())
            {
                Errors.Add(new FunctionalException(Resources.GoogleEventIdNotValid));
            }
        }

        void ValidateConnectionAttributes(ConnectionAttributes connectionAttributes)
        {
            // A null object and any missing or malformed field each add the same single
            // InvalidConnectionData error, no matter how many fields fail.
            if (connectionAttributes == null)
            {
                Errors.Add(new FunctionalException(Resources.InvalidConnectionData));
               
            }else if (connectionAttributes.UserEmail.IsNullOrEmpty() || !ValidateEmail(connectionAttributes.UserEmail) ||
                    connectionAttributes.ClientEmail.IsNullOrEmpty() || !ValidateEmail(connectionAttributes.ClientEmail) ||
                    connectionAttributes.ClientId.IsNullOrEmpty() ||
                    connectionAttributes.ProjectId.IsNullOrEmpty() ||
                    connectionAttributes.PrivateKeyId.IsNullOrEmpty() ||
                    connectionAttributes.PrivateKey.IsNullOrEmpty())
            {
                Errors.Add(new FunctionalException(Resources.InvalidConnectionData));
            }
           
        }

        bool ValidateEmail(string email)
        {
            return EmailHelper.IsValidEmail(email);
        }

        void ValidateDates(DateTimeOffset startDate, DateTimeOffset endDate)
        {
            // MinValue is the default of DateTimeOffset and is treated as unset. An end equal to
            // the start fails too: a start and end at the same instant add InvalidDateRange.
            if((endDate == DateTimeOffset.MinValue || startDate == DateTimeOffset.MinValue ) || endDate <= startDate)
            {
                Errors.Add(new FunctionalException(Resources.InvalidDateRange));
            }
        }

        void ValidateOrganizerEmail(string organizerEmail)
        {
            // The two checks are independent with no else, so an empty email also goes through the
            // format check.
            if (organizerEmail.IsNullOrEmpty())
            {
                Errors.Add(new FunctionalException(Resources.GoogleOrganizerEmailIsEmpty));
            }
            if (!ValidateEmail(organizerEmail))
            {
                Errors.Add(new FunctionalException(Resources.GoogleOrganizerEmailNotValid));
            }
        }

        void VaidateListOfEmails(List<string> emails)
        {
            // One error covers any number of bad addresses. A null list makes Any throw
            // ArgumentNullException, which is not added to Errors.
            if (emails.Any(e => !ValidateEmail(e)))
            {
                Errors.Add(new FunctionalException(Resources.GoogleSomeAttendeesEmailInvalid));
            }
        }
    }
}
