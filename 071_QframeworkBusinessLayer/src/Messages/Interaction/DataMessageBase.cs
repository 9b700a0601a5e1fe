using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// One data of an interaction, named as its template data, and its values, as text.
    /// </summary>
    [Serializable]
    public class DataMessageBase
    {
        private List<string> values = new List<string>();

        [XmlAttribute]
        public Guid DataId { get; set; }

        public string Name { get; set; }

        public List<string> Values { get { return values; } set { values = value; } }

        public void AddValue(string value)
        {
            Values.Add(value);
        }
    }
}
