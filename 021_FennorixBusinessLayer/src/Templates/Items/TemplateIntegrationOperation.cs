using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// One operation of an integration: its code, a script class of that language, as a script
    /// step's.
    /// </summary>
    [Serializable]
    public class TemplateIntegrationOperation
    {
        [XmlAttribute]
        public string OperationName { get; set; }

        [XmlAttribute]
        public ScriptingLanguage OperationLanguage { get; set; }

        public string OperationCode { get; set; }

        public string OperationInfo { get; set; }

        public string Description { get; set; }
    }
}
