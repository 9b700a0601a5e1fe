using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Substitution period: SubstituteId stands in from From to To; the code does not check that
    /// From precedes To.
    /// </summary>
    [DataContract]
    public class SubstitutionMessage
    {
        [DataMember]
        public DateTime From { get; set; }

        [DataMember]
        public Guid SubstituteId { get; set; }

        [DataMember]
        public DateTime To { get; set; }
    }
}
