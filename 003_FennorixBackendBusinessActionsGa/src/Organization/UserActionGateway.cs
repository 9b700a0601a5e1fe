/*
 * Routes user queries and changes to a UserAction built on each call from the inherited ActionId.
 * Some methods forward the whole request. Others first unwrap one value, req.Item or req.UserId,
 * and call a differently named UserAction method, and one ignores its argument entirely. Results
 * are returned unchanged and the gateway holds no state, so no call order is needed.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Organization
{
    using System;
    using System.Collections.Generic;
    using Fennorix.BackEnd.BusinessActions.Organization;
    using Fennorix.BusinessLayer.Messages.Organization;
    using Qframework.BackEnd.Messages;
    using Qframework.BusinessLayer.Messages.Security;
    using Fennorix.BusinessLayer.Messages.Security;

    public class UserActionGateway:BaseGateway
    {
        /// <summary>
        /// Each read constructs a fresh UserAction with the current ActionId; none is shared
        /// between calls.
        /// </summary>
        private UserAction UserAction => new UserAction(ActionId);

        #region Getters

        public List<Guid> GetMySecurityRoles(VoidRequest req)
        {
            return UserAction.GetMySecurityRoles(req);
        }

        public UserRequestResponse GetUser(UserRequestResponse req)
        {
            return UserAction.GetUser(req);
        }

        public UserRequestResponse GetCurrentUser(VoidRequest req)
        {
            return UserAction.GetCurrentUser(req);
        }

        public Guid GetUserParentNodeId(GenericItemRequest<Guid> req)
        {
            return UserAction.GetUserParentNodeId(req);
        }

        /// <summary>
        /// Passes only req.Item to GetUserSubstitutedByUserId, so a null req fails here with a
        /// NullReferenceException rather than inside UserAction.
        /// </summary>
        public List<SimpleUserMessage> GetUserSubstitutedById(GenericItemRequest<Guid> req)
        {
            return UserAction.GetUserSubstitutedByUserId(req.Item);
        }

        public SecurityMemberMessage GetSubstitutedUsers(VoidRequest req)
        {
            return UserAction.GetSubstitutedUsers(req);
        }

        /// <summary>
        /// req is never read: the result comes from GetCurrentUserManagedUsers, which takes no
        /// argument, so any value, null included, leads to the same call.
        /// </summary>
        public SecurityMemberMessage GetManagedUsers(VoidRequest req)
        {
            return UserAction.GetCurrentUserManagedUsers();
        }

        public List<Guid> GetUserSecurityRoles(GenericItemRequest<Guid> req)
        {
            return UserAction.GetUserSecurityRolesById(req.Item);
        }

        /// <summary>
        /// Forwards just req.UserId to GetGroupsWithUserById; the rest of the UserRequestResponse
        /// is dropped.
        /// </summary>
        public List<SimpleSecurityMemberMessage> GetGroupsWithUser(UserRequestResponse req)
        {
            return UserAction.GetGroupsWithUserById(req.UserId);
        }

        public  List<SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest req)
        {
            return UserAction.GetUsersByExtendedProperties(req);
        }

        public UserRequestResponse GetUserByLogon(UserByLogonRequest req)
        {
            return this.UserAction.GetUserByLogon(req);
        }

        public UserRequestResponse GetUserById(AnonymousRequest<Guid> req)
        {
            return UserAction.GetUserById(req);
        }
        #endregion

        #region Stores

        public UserRequestResponse MoveUser(NewUserRequest req)
        {
            return UserAction.MoveUser(req);
        }

        public UserRequestResponse CreateNewUser(NewUserRequest req)
        {
            return UserAction.CreateNewUser(req);
        }

        public VoidResponse DeleteUser(UserRequestResponse req)
        {
            return UserAction.DeleteUser(req);
        }

        public UserRequestResponse UpdateUser(UserRequestResponse req)
        {
            return UserAction.UpdateUser(req);
        }

        /// <summary>
        /// Like GetGroupsWithUser, it unwraps req.UserId and calls GetSecurityRolesWithUserById,
        /// returning its list unchanged.
        /// </summary>
        public List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(UserRequestResponse req)
        {
            return UserAction.GetSecurityRolesWithUserById(req.UserId);
        }
        #endregion
    }
}
