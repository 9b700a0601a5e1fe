using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Qframework.BusinessLayer.Messages.Provider
{
    /// <summary>
    /// Asks for the values of the current user's profile properties named in Properties.
    /// </summary>
    [Serializable]
    public class ProfileRequest : BaseRequestWithSession
    {
        public List<string> Properties { get; set; } = new List<string>();
    }
}
