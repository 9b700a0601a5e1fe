using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Directory provider description; Id identifies the provider, the other fields are descriptive
    /// settings.
    /// </summary>
    [DataContract]
    public class SecurityProviderMessage
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Fqdn { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string NetBiosName { get; set; }

        [DataMember]
        public DirectoryServiceType ServiceType { get; set; }

        [DataMember]
        public Guid Id { get; set; }
    }
}
