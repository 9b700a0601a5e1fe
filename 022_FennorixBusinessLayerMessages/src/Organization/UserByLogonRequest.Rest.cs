using System;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    public partial class UserByLogonRequest
    {
        /// <summary>
        /// This is a partial part of UserByLogonRequest; the [Serializable] on the other
        /// declaration applies here too.
        /// </summary>
        public string Domain { get; set; }

        public Guid NodeId { get; set; }
    }
}
