namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;

    using Fennorix.GARVAVIK.Mvc.Site.Handlers;

    using Qframework.Web.Mvc;

    /// <summary>
    /// The users and groups of a node: a new user (NewUser), a new group of members (NewGroup) and the members cut from one node and pasted into another.
    /// </summary>
    public class MemberController : GARVAVIKController
    {
        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ContentResult> CreateUser(Guid nodeId, string name, string loginName)
        {
            var user = await this.MemberActions.CreateUser(nodeId, name, loginName);
            return this.Content(this.SerializeOkJson(user), MimeTypes.ApplicationJson);
        }

        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ContentResult> CreateGroup(Guid nodeId, string name, List<Guid> members)
        {
            var group = await this.MemberActions.CreateGroup(nodeId, name, members);
            return this.Content(this.SerializeOkJson(group), MimeTypes.ApplicationJson);
        }

        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> Move(List<Guid> members, Guid destinationNodeId)
        {
            await this.MemberActions.Move(members, destinationNodeId);
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }
    }
}
