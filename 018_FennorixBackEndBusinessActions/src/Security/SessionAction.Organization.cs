using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Security;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The organization administrator's check of a login name before a user is created with it.
    /// </summary>
    public partial class SessionAction
    {
        public bool ValidateUserName(ValidateUserNameRequest req)
        {
            return new UserAction(ActionGuid).ValidateUserName(req);
        }
    }
}
