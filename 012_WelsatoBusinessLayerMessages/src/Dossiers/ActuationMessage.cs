/*
 * A dossier message describing one actuation: its identity, numbering, status, template, creator,
 * node, confidentiality and visibility flags, permissions, notification addressees and attached
 * files. It adds no behavior beyond storage and one override. TemplateId, inherited from
 * DossierMessage, is answered with ActuationTemplateId, so code working at the DossierMessage
 * level sees the actuation's template. Most fields start at an "unset" value (null, Guid.Empty, 0
 * or DateTime.MinValue), and the notification and attachment lists start empty. Scalar identifiers
 * are marked XmlAttribute, so they appear as attributes of the serialized element, while names,
 * descriptions, dates and lists are written as child elements.
 */
using Welsato.BusinessLayer.Messages.Security;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welsato.Common;


namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// Registers ActuationAttachmentMessage as a known type for XmlSerializer, so that instances of
    /// it placed in the Attachments list, which is typed as AttachmentMessageBase, can be written
    /// and read back.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Welsato.BusinessLayer.Messages.Actuations.ActuationAttachmentMessage))]
    public class ActuationMessage : DossierMessage, IActuationMessage
    {
        #region Members, Constructors

        /// <summary>
        /// Starts empty, not null, though the public setter can still replace it with null.
        /// </summary>
        private List<Guid> _notificationAdresees = new List<Guid>();
        private string _actuationTemplateName = null;
        private string _actuationTemplateDescription = null;
        private Guid _actuationTemplateId = Guid.Empty;
        private string _actuationName = null;
        private string _actuationDescription = null;
        private Guid _actuationId = Guid.Empty;
        private Int64 _actuationCorrelativeId = 0;
        /// <summary>
        /// DateTime.MinValue marks a creation date that has not been set yet.
        /// </summary>
        private DateTime _dateCreated = DateTime.MinValue;
        private Guid _createdBy = Guid.Empty;
        private Guid _nodeId = Guid.Empty;
        /// <summary>
        /// These three fields have no initializer, so they hold false, 0 and the enum's zero value.
        /// </summary>
        private bool _isShownToCitizen;
        private long _actuationRelativeId;
        private ActuationStatus _actuationStatus;

        /// <summary>
        /// Sets only the id; the correlative id keeps its default of 0.
        /// </summary>
        public ActuationMessage(Guid actuationId)
        {
            this._actuationId = actuationId;
        }
        public ActuationMessage(Guid actuationId, Int64 actuationCorrelativeId)
        {
            this._actuationId = actuationId;
            this._actuationCorrelativeId = actuationCorrelativeId;
        }
        /// <summary>
        /// The parameterless constructor leaves the id as Guid.Empty; XmlSerializer needs such a
        /// constructor to rebuild the type.
        /// </summary>
        public ActuationMessage() { }

        /// <summary>
        /// The files the actuation carries.
        /// </summary>
        public List<Qframework.BusinessLayer.Messages.Interaction.AttachmentMessageBase> Attachments { get; set; } = new List<Qframework.BusinessLayer.Messages.Interaction.AttachmentMessageBase>();
        #endregion Members, Constructors

        #region Properties
        [XmlAttribute]
        public bool ActuationIsConfidential { get; set; }

        public bool ActuationTemplateIsConfidential { get; set; }
        
        /// <summary>
        /// Unlike Attachments, this list has no initializer and is null until assigned.
        /// </summary>
        public List<SecurityPermissionMessage> ActuationPermissions { get; set; }

        [XmlAttribute]
        public Guid ActuationTemplateVersionId { get; set; }

        public string ActuationTemplateVersionName { get; set; }

        public string ActuationCodeName { get; set; }

        public List<Guid> NotificationAdresees
        {
            get { return _notificationAdresees; }
            set { _notificationAdresees = value; }
        }

        /// <summary>
        /// Status of Actuation
        /// </summary>
        [XmlAttribute]
        public ActuationStatus ActuationStatus
        {
            get { return _actuationStatus; }
            set { _actuationStatus = value; }
        }

        /// <summary>
        /// A separate value from ActuationCorrelativeId; each has its own field and XML attribute.
        /// </summary>
        [XmlAttribute]
        public Int64 ActuationRelativeId
        {
            get { return _actuationRelativeId; }
            set { _actuationRelativeId = value; }
        }
        [XmlAttribute]
        public bool ActuationIsShownToCitizen
        {
            get { return _isShownToCitizen; }
            set { _isShownToCitizen = value; }
        }
        /// <summary>
        /// [DB field 'id']
        /// </summary>
        [XmlAttribute]
        public Guid ActuationId
        {
            get { return _actuationId; }
            set { _actuationId = value; }
        }
        [XmlAttribute]
        public Int64 ActuationCorrelativeId
        {
            get { return _actuationCorrelativeId; }
            set { _actuationCorrelativeId = value; }
        }

        /// <summary>
        /// ActuationName: mapped in db from 'name'
        /// </summary>
        public string ActuationName
        {
            get { return _actuationName; }
            set { _actuationName = value; }
        }

        /// <summary>
        /// ActuationDescription: mapped in db from 'description'
        /// </summary>
        public string ActuationDescription
        {
            get { return _actuationDescription; }
            set { _actuationDescription = value; }
        }

        /// <summary>
        /// Not marked XmlAttribute, so it is written as a child element.
        /// </summary>
        public DateTime ActuationDateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }
        [XmlAttribute]
        public Guid ActuationCreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }
     
        [XmlAttribute]
        public Guid ActuationNodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        /// <summary>
        /// Service Template (ACTUATION) Name and Description are loaded on Automatic Management
        /// [DB field 'v_act_service.name']
        /// </summary>
        public string ActuationTemplateName
        {
            get { return _actuationTemplateName; }
            set { _actuationTemplateName = value; }
        }

        public string ActuationTemplateDescription
        {
            get { return _actuationTemplateDescription; }
            set { _actuationTemplateDescription = value; }
        }

        /// <summary>
        /// Foreign Key: key in SERVICE table
        /// </summary>
        [XmlAttribute]
        public Guid ActuationTemplateId
        {
            get { return _actuationTemplateId; }
            set { _actuationTemplateId = value; }
        }

        /// <summary>
        /// Read-only override: it always returns the current ActuationTemplateId, so setting the
        /// template id also changes what TemplateId reports.
        /// </summary>
        public override Guid TemplateId
        {
            get { return this.ActuationTemplateId; }
        }

        /// <summary>
        /// Nullable ints default to null, not 0, so an unset value can be told apart from zero.
        /// </summary>
        public int? StartPage { get; set; }
        public int? PagesCount { get; set; }

        #endregion Properties
    }
}
