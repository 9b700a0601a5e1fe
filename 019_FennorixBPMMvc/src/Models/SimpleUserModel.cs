using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// A user as the designer shows it (who checked out, who modified). It stands here, under the
    /// namespace its callers import, because it is made from the business layer's user message.
    /// </summary>
    public class SimpleUserModel : SimpleSecurityMemberModel
    {
        public SimpleUserModel()
        {
            SecurityMemberType = SecurityMemberType.User;
        }

        public SimpleUserModel(Guid id, string name) : this()
        {
            Id = id;
            Name = name;
        }

        public string LoginName { get; set; }

        public static SimpleUserModel From(SimpleUserMessage message)
        {
            return new SimpleUserModel { Id = message.Id, Name = message.Name, LoginName = message.LoginName, Email = message.Email };
        }
    }
}
