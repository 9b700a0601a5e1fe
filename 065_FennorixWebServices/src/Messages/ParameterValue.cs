using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    [DataContract]
    public class ParameterValue
    {
        [DataMember]
        public Guid ParameterId { get; set; }

        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string[] Values { get; set; }

        /// <summary>
        /// Starts Values as an empty array, so a message built in code carries no values rather
        /// than null.
        /// </summary>
        public ParameterValue()
        {
            Values = new string[] {};
        }
    }
}
