namespace Qframework.Web.Mvc.Models
{
    public partial class SimpleSecurityMemberModel
    {
        /// <summary>
        /// The member as the pages name it.
        /// </summary>
        public string DisplayName => Name;
    }
}
