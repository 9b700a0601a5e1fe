using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// An extended property of a kind of security member, as the system admin site adds, updates or deletes it.
    /// </summary>
    public class ExtendedPropertyRequestModel
    {
        public SecurityMemberType MemberType { get; set; }

        public ExtendedPropertyModel ExtendedProperty { get; set; }
    }
}
