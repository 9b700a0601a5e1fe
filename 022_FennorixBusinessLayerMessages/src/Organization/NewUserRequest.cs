using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A user to create in NodeId, or, with User set, an existing user to move to its NodeId.
    /// </summary>
    [Serializable]
    public class NewUserRequest : BaseRequestWithSession
    {
        public NewUserRequest()
        {
        }

        public NewUserRequest(Guid nodeId, string name, string description)
        {
            NodeId = nodeId;
            Name = name;
            Description = description;
        }

        public NewUserRequest(UserRequestResponse user)
        {
            User = user;
            NodeId = user.NodeId;
        }

        public Guid NodeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string LoginName { get; set; }

        public string Email { get; set; }

        public UserRequestResponse User { get; set; }
    }
}
