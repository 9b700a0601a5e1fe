using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// A user as lists show it: identity, e-mail, enablement and extended properties.
    /// </summary>
    [DataContract]
    public class SimpleUserMessage
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public ExtendedPropertyMessage[] ExtendedProperties { get; set; }
    }
}
