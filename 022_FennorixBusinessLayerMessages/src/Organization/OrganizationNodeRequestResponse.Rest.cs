using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common.Collections;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The members of a node that the public REST API and the ASMX services read and write.
    /// </summary>
    public partial class OrganizationNodeRequestResponse
    {
        public XmlSerializableDictionary<string, string> ExtendedProperties { get; set; } = new XmlSerializableDictionary<string, string>();

        public SecurityMemberMessage Managers { get; set; } = new SecurityMemberMessage();

        public SecurityMemberMessage Members { get; set; } = new SecurityMemberMessage();

        public SecurityRoleMessage SecurityRoles { get; set; } = new SecurityRoleMessage();

        public WorkQueueConfigurationMessage WorkQueueConfiguration { get; set; }
    }
}
