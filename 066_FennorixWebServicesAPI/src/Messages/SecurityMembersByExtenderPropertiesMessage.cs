/*
 * Finds security members by extended property pairs, optionally including disabled members.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    #region Member

    public class SecurityMembersByExtenderPropertiesMessage
    {
        public ExtendedPropertyMessage[] Properties { get; set; }
        public bool IncludeDisabled { get; set; }
    }

    #endregion
}
