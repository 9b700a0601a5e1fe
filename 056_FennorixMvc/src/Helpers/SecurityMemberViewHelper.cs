namespace Fennorix.Mvc.Helpers
{
    /// <summary>
    /// How a security member is described on the panels.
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
    }
}
