using System;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// User data exchanged with clients, including security roles, substitutions and notification
    /// services.
    /// </summary>
    public class UserMessage
    {
        public Guid Id { get; set; }

        public String Name { get; set; }

        public String Email { get; set; }

        public ExtendedPropertyMessage[] ExtendedProperties { get; set; }

        public bool Enabled { get; set; }

        public Guid NodeId { get; set; }

        public String Description { get; set; }

        public Guid SecurityProviderId { get; set; }

        public String LoginName { get; set; }

        public Guid CalendarId { get; set; }

        public SimpleNotifierMessage[] NotificationServices { get; set; }

        public SecurityRoleMessage[] SecurityRoles { get; set; }

        public SubstitutionMessage[] Substitutions { get; set; }

        public String IMAddress { get; set; }

        public String LdapPath { get; set; }
    }
}
