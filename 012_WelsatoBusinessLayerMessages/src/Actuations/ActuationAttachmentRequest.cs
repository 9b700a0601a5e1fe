/*
 * A session-bearing request that names one attachment of an actuation by actuation id, attachment
 * id and version, plus a name.
 */
using System;
using Welsato.Common;
using Qframework.BackEnd.Messages;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages.Security;
using Welsato.BusinessLayer.Messages.Dossiers;

namespace Welsato.BusinessLayer.Messages.Actuations
{
    [Serializable]
    public class ActuationAttachmentRequest: BaseRequestWithSession, IActuationMessage, IAttachmentRequest
    {
        #region Members
        private Guid _ActuationId;
        private Guid _AttachId;
        private Int32 _Version;
        private String _Name;
        #endregion Members

        #region Properties
        [XmlAttribute]
        public Guid ActuationId
        {
            get { return _ActuationId; }
            set { _ActuationId = value; }
        }

        /// <summary>
        /// Guid.Empty stays the value until it is set; nothing here checks for it.
        /// </summary>
        [XmlAttribute]
        public Guid AttachId
        {
            get { return _AttachId; }
            set { _AttachId = value; }
        }
        /// <summary>
        /// Int32 field, so it reads 0 when never assigned.
        /// </summary>
        [XmlAttribute]
        public Int32 Version
        {
            get { return _Version; }
            set { _Version = value; }
        }


        /// <summary>
        /// Has no XmlAttribute, so XmlSerializer writes it as a child element rather than an
        /// attribute; it also satisfies IAttachmentRequest.Name.
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        #endregion Properties
    }
}
