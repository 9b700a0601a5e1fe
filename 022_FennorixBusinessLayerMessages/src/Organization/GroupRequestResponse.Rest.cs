using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common.Collections;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The members of a group that the public REST API and the ASMX services read and write.
    /// </summary>
    public partial class GroupRequestResponse
    {
        public XmlSerializableDictionary<string, string> ExtendedProperties { get; set; } = new XmlSerializableDictionary<string, string>();

        public SecurityMemberMessage Managers { get; set; } = new SecurityMemberMessage();

        public SecurityRoleMessage SecurityRoles { get; set; } = new SecurityRoleMessage();
    }
}
