using System;
using System.Runtime.Serialization;
using Fennorix.Common;

namespace Fennorix.Web.ServicesAPI.Messages
{
    /// <summary>
    /// A package, template or template version of the package tree.
    /// </summary>
    [DataContract]
    public class SimplePackageMessage
    {
        /// <summary>
        /// Only members marked DataMember are serialized by the data contract serializer, so a new
        /// property without the attribute is not sent.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public long CorrelativeId { get; set; }

        [DataMember]
        public Guid ContainerId { get; set; }

        [DataMember]
        public DateTime TimeCreated { get; set; }

        [DataMember]
        public DateTime TimeLastModified { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public PackageType PackageType { get; set; }
    }
}
