/*
 * An attachment tied to an actuation, serialized with its actuation id as an XML attribute and
 * usable through the IAttachmentRequest interface.
 */
using Qframework.BusinessLayer.Messages.Interaction;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Interaction;
using Welsato.BusinessLayer.Messages.Security;
using System;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages.Formalization;

namespace Welsato.BusinessLayer.Messages.Actuations
{
    [Serializable]
    public class ActuationAttachmentMessage : AttachmentMessageBase, IActuationMessage, IAttachmentRequest
    {
        #region Members
        private Guid _ActuationId;
        #endregion Members

        #region Properties
        [XmlAttribute]
        public Guid ActuationId
        {
            get { return _ActuationId; }
            set { _ActuationId = value; }
        }

        /// <summary>
        /// Explicit interface members pass through to the AttachId and Name inherited from
        /// AttachmentMessageBase, so the inherited values satisfy IAttachmentRequest without new
        /// storage.
        /// </summary>
        Guid IAttachmentRequest.AttachId
        {
            get { return this.AttachId; }
        }

        string IAttachmentRequest.Name
        {
            get { return this.Name; }
        }
        #endregion Properties
    }
}
