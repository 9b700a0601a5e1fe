/*
 * Pairs a set of extended property messages with a RestrictionType value.
 */
using System.Xml.Serialization;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class UserByExtendedPropertiesMessage
    {
        public ExtendedPropertyMessage[] Properties { get; set; }
        public RestrictionType RestrictionType { get; set; }
    }
}
