using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fennorix.BusinessLayer.Security
{
    public partial class SessionInfo
    {
        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public SessionInfo()
        {
        }

        /// <summary>
        /// A session as it was just created for the user.
        /// </summary>
        public SessionInfo(Guid id, Guid userId, CultureInfo culture, CultureInfo uiCulture, DateTime timeCreated, int leaseDuration,
            Dictionary<string, List<string>> securityDescriptors, string ipAddress, string macAddress, Guid tenantId)
        {
            Id = id;
            UserId = userId;
            Culture = culture;
            UICulture = uiCulture;
            TimeCreated = timeCreated;
            LeaseDuration = leaseDuration;
            // The dictionary is stored by reference, so later changes the caller makes show in the
            // session.
            SecurityDescriptors = securityDescriptors;
            IPAddress = ipAddress;
            MacAddress = macAddress;
            TenantId = tenantId;
        }
    }
}
