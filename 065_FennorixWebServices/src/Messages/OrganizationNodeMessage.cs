using System;

namespace Fennorix.Web.Services.Messages
{
    public class OrganizationNodeMessage
    {
        public Guid Id { get; set; }
        public Guid ParentNodeId { get; set; }
        public SecurityMemberMessage[] Managers { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LdapPath { get; set; }
        public SecurityRoleMessage[] SecurityRoles { get; set; }
        public ExtendedPropertyMessage[] ExtendedProperties { get; set; }
        public bool Enabled { get; set; }
        public bool IsWorkQueue { get; set; }
        public WorkQueueConfigurationMessage WorkQueueConfiguration { get; set; }
    }
}
