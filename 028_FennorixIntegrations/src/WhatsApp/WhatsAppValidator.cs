/*
 * Checks WhatsApp DTOs and credentials before use. Each check collects every problem into a list
 * instead of stopping at the first, then throws once: DTO checks join the messages into an
 * IntegrationAggregateException, while the credential check throws a FunctionalException with one
 * generic message.
 */
using Fennorix.Integrations.Common;
using Fennorix.Integrations.WhatsApp.DTOs;
using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fennorix.Integrations.Properties;

namespace Fennorix.Integrations.WhatsApp
{
    public static class WhatsAppValidator
    {
        /// <summary>
        /// Optional '+', a first digit 1 to 9, then 1 to 14 more digits: "+123" and "123" pass,
        /// while "0123", "+1" and a 16-digit number fail.
        /// </summary>
        public static Regex e164ValidationRegex = new Regex(@"^\+?[1-9]\d{1,14}$");

        public static void ThrowIfInvalid(SendMessageDTO sendDto)
        {
            List<string> errors = new List<string>();

            // Body and recipient problems are reported together when both exist.
            if (string.IsNullOrWhiteSpace(sendDto.Body))
            {
                errors.Add(Resources.WhatsAppNoBody);
            }

            ValidateRecipients(errors, sendDto.Recipients);

            ThrowIfErrors(errors);
        }

        public static void ThrowIfInvalid(SendMessageWithTemplateDTO sendDto)
        {
            List<string> errors = new List<string>();

            if (string.IsNullOrWhiteSpace(sendDto.ContentTemplateId))
            {
                errors.Add(Resources.WhatsAppNoContentTemplateId);
            }

            ValidateRecipients(errors, sendDto.Recipients);

            ThrowIfErrors(errors);
        }

        public static void ThrowIfInvalid(GetMessageStatusDTO dto)
        {
            List<string> errors = new List<string>();

            // Only presence is checked; the sids themselves are not format-checked.
            if (dto.Sids == null || !dto.Sids.Any())
            {
                errors.Add(Resources.WhatsAppInvalidSids);
            }

            ThrowIfErrors(errors);
        }

        public static void ThrowIfInvalid(WhatsAppCredentials credentials)
        {
            List<string> errors = new List<string>();

            if (string.IsNullOrWhiteSpace(credentials.AuthToken))
            {
                errors.Add(Resources.WhatsAppInvalidAuthToken);
            }

            if (string.IsNullOrWhiteSpace(credentials.AccountSid))
            {
                errors.Add(Resources.WhatsAppInvalidSid);
            }

            if (string.IsNullOrWhiteSpace(credentials.FromPhoneNumber))
            {
                errors.Add(Resources.WhatsAppInvalidFromPhoneNomber);
            }

            // A blank sender also fails the E.164 check, so it yields two errors; a number without
            // '+' passes, and the client constructor adds the sign.
            AddE164FormatValidationErrors(errors, credentials.FromPhoneNumber);

            if (errors.Any())
            {
                // The collected messages are not included; callers only see this one message.
                throw new FunctionalException(Resources.InvalidConnectionData);
            }
        }

        private static void ValidateRecipients (List<string> errors, IEnumerable<string> recipients)
        {
            if (recipients == null || !recipients.Any())
            {
                errors.Add(Resources.WhatsAppNoRecipients);
            }
            else
            {
                // Each bad recipient adds its own error, so a repeated bad number is reported once
                // per occurrence.
                foreach (var recipient in recipients)
                {
                    AddE164FormatValidationErrors(errors, recipient);
                }
            }
        }

        private static void AddE164FormatValidationErrors(List<string> errors, string phoneNumber)
        {
            // A null number is formatted as an empty string in the message.
            if (phoneNumber == null || !e164ValidationRegex.IsMatch(phoneNumber))
            {
                errors.Add(string.Format(Resources.WhatsAppNumberNotInE164Format, phoneNumber));
            }
        }

        private static void ThrowIfErrors(List<string> errors)
        {
            if (errors.Any())
            {
                throw new IntegrationAggregateException(GetErrorMessages(errors));
            }
        }

        private static string GetErrorMessages(List<string> errors)
        {
            string result = string.Empty;

            foreach (var error in errors)
            {
                // Every message is followed by a newline, so errors "A" and "B" give "A", newline,
                // "B", newline.
                result += error + Environment.NewLine;
            }

            return result;
        }
    }
}
