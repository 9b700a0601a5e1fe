using Fennorix.GARVAVIK.Mvc.Models.Members;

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
    }
}
