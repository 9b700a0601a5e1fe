using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public partial class UserByLogonRequest : BaseRequestWithSession
    {
        /// <summary>
        /// The other properties, Domain and NodeId, are in the partial part beside this file.
        /// </summary>
        public string LoginName { get; set; }
    }
}
