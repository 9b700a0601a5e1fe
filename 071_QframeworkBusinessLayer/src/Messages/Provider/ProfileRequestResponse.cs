using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Qframework.BusinessLayer.Messages.Provider
{
    /// <summary>
    /// Profile property values by property name (each the XML form of the value, or null); the
    /// reply to a ProfileRequest and the request that updates them.
    /// </summary>
    [Serializable]
    public class ProfileRequestResponse : BaseRequestWithSession
    {
        public Dictionary<string, string> PropertyValues { get; set; } = new Dictionary<string, string>();
    }
}
