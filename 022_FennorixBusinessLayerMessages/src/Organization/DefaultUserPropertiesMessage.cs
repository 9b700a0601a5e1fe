using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The values a new user's properties take, by property name.
    /// </summary>
    [Serializable]
    public class DefaultUserPropertiesMessage
    {
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
