using System;
using Fennorix.BusinessLayer.Messages.Organization;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// A user as the designer shows it (who checked out, who modified). It stands here, under the
    /// namespace its callers import, because it is made from the business layer's user message.
    /// </summary>
    public class SimpleUserModel
    {
        public SimpleUserModel()
        {
        }

        public SimpleUserModel(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string LoginName { get; set; }

        public string Email { get; set; }

        public static SimpleUserModel From(SimpleUserMessage message)
        {
            return new SimpleUserModel { Id = message.Id, Name = message.Name, LoginName = message.LoginName, Email = message.Email };
        }
    }
}
