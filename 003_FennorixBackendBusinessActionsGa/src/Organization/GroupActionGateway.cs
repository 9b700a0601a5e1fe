/*
 * Passes group requests to a GroupAction created on each call from the inherited ActionId and
 * returns its results unchanged. Every method forwards req without checks to the GroupAction
 * method of the same name.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Organization
{
    using System.Collections.Generic;
    using Fennorix.BackEnd.BusinessActions.Organization;
    using Fennorix.BusinessLayer.Messages.Organization;
    using Qframework.BackEnd.Messages;

    public class GroupActionGateway : BaseGateway
    {
        private GroupAction GroupAction => new GroupAction(ActionId);

        public List<SimpleUserMessage> GetUsersInGroup(GroupUsersRequest req)
        {
            return GroupAction.GetUsersInGroup(req);
        }

        public GroupRequestResponse MoveGroup(NewGroupRequest req)
        {
            return GroupAction.MoveGroup(req);
        }

        public GroupRequestResponse CreateNewGroup(NewGroupRequest req)
        {
            return GroupAction.CreateNewGroup(req);
        }

        /// <summary>
        /// Takes the same GroupRequestResponse type that UpdateGroup and GetGroup take and return,
        /// but yields only a VoidResponse, so the caller gets no group data back from a delete.
        /// </summary>
        public VoidResponse DeleteGroup(GroupRequestResponse req)
        {
            return GroupAction.DeleteGroup(req);
        }

        public GroupRequestResponse UpdateGroup(GroupRequestResponse req)
        {
            return GroupAction.UpdateGroup(req);
        }

        public GroupRequestResponse GetGroup(GroupRequestResponse req)
        {
            return GroupAction.GetGroup(req);
        }
    }
}
