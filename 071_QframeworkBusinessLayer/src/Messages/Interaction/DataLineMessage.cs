using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// One line of an interaction: the data of one line block.
    /// </summary>
    [Serializable]
    public class DataLineMessage
    {
        private List<DataMessageBase> data = new List<DataMessageBase>();

        [XmlAttribute]
        public string LineBlock { get; set; }

        public List<DataMessageBase> Data { get { return data; } set { data = value; } }
    }
}
