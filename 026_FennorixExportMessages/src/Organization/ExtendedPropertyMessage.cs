/*
 * Holds one key/value string pair, with no check on either side.
 */
using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class ExtendedPropertyMessage
    {
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        private string key;
        /// <summary>
        /// The backing field is named propertyValue, which binary serialization records, while XML
        /// output uses the property name Value.
        /// </summary>
        public string Value
        {
            get { return propertyValue; }
            set { propertyValue = value; }
        }
        private string propertyValue;
    }
}
