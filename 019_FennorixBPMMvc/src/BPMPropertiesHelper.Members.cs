using System.Web;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Common;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// Whether a role's name holds the search text, whatever the case; no text matches every role.
        /// </summary>
        public static bool ContainsRole(string name, string search)
        {
            return string.IsNullOrEmpty(search) || (name ?? string.Empty).IndexOf(search, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// A role member's encoded name after the icon of its type, with its type's name when asked.
        /// </summary>
        public static string GetMemberDescriptionByTemplateRoleMember(TemplateRoleMemberModel member, bool showType)
        {
            string type = showType ? " <span class=\"memberType\">" + member.MemberType + "</span>" : string.Empty;
            return "<span class=\"member\"><img src=\"" + GetImageUrl(member.MemberType) + "\" /><span>" + HttpUtility.HtmlEncode(member.Name) + "</span>" + type + "</span>";
        }

        public static string GetImageUrl(SecurityMemberType memberType)
        {
            return VirtualPathUtility.ToAbsolute("~/Content/Images/" + memberType + "_20.png");
        }

        private static string GetImageUrl(TemplateRoleMemberType memberType)
        {
            return VirtualPathUtility.ToAbsolute("~/Content/Images/" + memberType + "_20.png");
        }
    }
}
