using System;
using System.Collections.Generic;

namespace Qframework.BusinessLayer.Messages.Provider
{
    /// <summary>
    /// Asks for the values of the current user's profile properties named in Properties.
    /// </summary>
    [Serializable]
    public class ProfileRequest
    {
        public List<string> Properties { get; set; } = new List<string>();
    }
}
