using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class BackendActions
    {
        /// <summary>
        /// The user of the id (a bot's executor), as the Backend API's organization reads it.
        /// </summary>
        public SimpleUserModel GetUser(Guid userId)
        {
            var user = SessionManager.Connector.Put<UserRequestResponse>("GetUser", new UserRequestResponse { UserId = userId });
            return new SimpleUserModel(user.UserId, user.Name) { LoginName = user.LoginName, Email = user.Email };
        }
    }
}
