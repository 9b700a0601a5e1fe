/*
 * Resolves the system time zone id through SecurityActions for the given session manager, falling
 * back to UTC, and rethrows any failure as a TechnicalException.
 */
using System;
using Fennorix.Mvc.Actions;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc.Helpers
{
    public static class SystemTimeZoneHelper
    {
        private static TimeZoneInfo DefaultTimeZone => TimeZoneInfo.Utc;

        public static TimeZoneInfo GetSystemTimeZone(SessionManagerBase sessionManager)
        {
            try
            {
                var securityAction = new SecurityActions(sessionManager);
                var timeZoneId = securityAction.GetSystemTimeZoneId();
                var timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                return timeZone ?? DefaultTimeZone;
            }
            catch (Exception e)
            {
                // Only the message and the caught exception's inner exception carry over.
                throw new TechnicalException(e.Message, e.InnerException);
            }
        }
    }
}
