/*
 * Name, data type and value all travel as strings, and nothing here parses Value against DataType.
 */
using System.Runtime.Serialization;

namespace Fennorix.Web.ServicesAPI.Messages
{
    [DataContract]
    public class ParameterMessage
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DataType { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
