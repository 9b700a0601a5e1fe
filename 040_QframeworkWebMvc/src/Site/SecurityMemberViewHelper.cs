using System.Web;
using Qframework.Web.Mvc.Models;

namespace Qframework.Web.Mvc.Site
{
    /// <summary>
    /// How a security member is described on the panels and in the member pickers.
    /// </summary>
    public static class SecurityMemberViewHelper
    {
        /// <summary>
        /// The description of a user member: its name.
        /// </summary>
        public static string GetMemberDescriptionBySimpleUser(string user)
        {
            return user ?? string.Empty;
        }

        public static string GetMemberDescriptionBySimpleUser(SimpleSecurityMemberModel user)
        {
            return GetMemberDescriptionBySimpleMember(user, false);
        }

        /// <summary>
        /// The member's encoded name in a span marked with its type, with its e-mail when asked.
        /// </summary>
        public static string GetMemberDescriptionBySimpleMember(SimpleSecurityMemberModel member, bool includeEmail)
        {
            string email = includeEmail && !string.IsNullOrEmpty(member.Email) ? "<span class=\"memberMail\">" + HttpUtility.HtmlEncode(member.Email) + "</span>" : string.Empty;
            return Describe(member.SecurityMemberType.ToString(), member.Name) + email;
        }

        public static string GetMemberDescriptionBySimpleRole(SimpleSecurityRoleModel role)
        {
            return Describe(role.MemberType.ToString(), role.Name);
        }

        private static string Describe(string memberType, string name)
        {
            return "<span class=\"member\" data-member-type=\"" + memberType + "\">" + HttpUtility.HtmlEncode(name) + "</span>";
        }
    }
}
