using System;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Which views to read (a package's, with or without those it inherits, or a user's own), and
    /// the reply of a saved view, which carries its id in ListId.
    /// </summary>
    [Serializable]
    public class TemplateViewRequestResponse : BaseRequestWithSession, IPackageRequest
    {
        [XmlAttribute]
        public bool IncludeInherited { get; set; }
        [XmlAttribute]
        public ViewScope ViewScopeRestrictions { get; set; }
        [XmlAttribute]
        public Guid PackageId { get; set; }
        [XmlAttribute]
        public long PackageCorrelativeId { get; set; }
        [XmlAttribute]
        public Guid ListId { get; set; }
        [XmlAttribute]
        public Guid ListOwner { get; set; }
        [XmlAttribute]
        public bool HighLightView { get; set; }
        [XmlAttribute]
        public bool SystemView { get; set; }
        [XmlAttribute]
        public ViewType[] ViewTypeRestrictions { get; set; }
    }
}
