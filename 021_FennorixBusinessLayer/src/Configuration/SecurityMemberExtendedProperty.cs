using Qframework.Common;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// The definition of an extended property of the tenant's users, groups or nodes.
    /// </summary>
    public class SecurityMemberExtendedProperty
    {
        public string Key { get; set; }

        public string Text { get; set; }

        public SecurityMemberType MemberType { get; set; }

        public ExtendedPropertyDataType DataType { get; set; }
    }
}
