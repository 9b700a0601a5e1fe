using System;
using Fennorix.BusinessLayer.Messages.Organization;

namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// A user as the designer shows it (who checked out, who modified).
    /// </summary>
    public class SimpleUserModel
    {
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
