using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// Saves the values a new user's properties take, by property name.
    /// </summary>
    [Serializable]
    public class DefaultUserPropertiesRequest
    {
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
