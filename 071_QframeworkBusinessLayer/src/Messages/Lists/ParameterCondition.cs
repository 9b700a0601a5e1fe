using System;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// A condition whose values a caller supplies when the list or chart is run, matched by
    /// parameter id or name.
    /// </summary>
    [Serializable]
    public class ParameterCondition : FilterCondition
    {
        [XmlAttribute]
        public Guid ParameterId { get; set; }

        public string ParameterName { get; set; }
    }
}
