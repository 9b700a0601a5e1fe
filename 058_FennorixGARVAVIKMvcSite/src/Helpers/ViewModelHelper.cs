using Fennorix.GARVAVIK.Mvc.Models.Members;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.Helpers
{
    /// <summary>
    /// Texts the site's view models show for organization items.
    /// </summary>
    public static class ViewModelHelper
    {
        /// <summary>
        /// The member's name, with its kind when asked.
        /// </summary>
        public static string GetMemberDescription(SecurityMemberModel member, bool withType)
        {
            return withType ? string.Format("{0} ({1})", member.Name, member.SecurityMemberType) : member.Name;
        }

        /// <summary>
        /// A picker's text for a role: its name.
        /// </summary>
        public static string GetShortDescriptionText(SimpleSecurityRoleModel role)
        {
            return role.Name;
        }

        /// <summary>
        /// A picker's text for a member: its name, with its kind when asked.
        /// </summary>
        public static string GetShortDescriptionText(SimpleSecurityMemberModel member, bool withType)
        {
            return withType ? string.Format("{0} ({1})", member.Name, member.SecurityMemberType) : member.Name;
        }
    }
}
