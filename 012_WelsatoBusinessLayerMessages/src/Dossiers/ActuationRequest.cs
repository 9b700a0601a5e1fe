/*
 * A session-bearing request that targets one actuation by its id and serves as the base for more
 * specific actuation requests.
 */
using System;
using Welsato.Common;
using Qframework.BackEnd.Messages;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages.Security;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class ActuationRequest: BaseRequestWithSession, IActuationMessage
    {
        #region Members
        /// <summary>
        /// Protected, so derived requests such as ActuationPdfRequest can assign it directly in
        /// their constructors.
        /// </summary>
        protected Guid _ActuationId;
        #endregion Members

        /// <summary>
        /// Parameterless constructor required by XmlSerializer to rebuild this type.
        /// </summary>
        public ActuationRequest()
        {
        }

        /// <summary>
        /// Only sets the id; other request state comes from the base constructor.
        /// </summary>
        public ActuationRequest(Guid actuationId)
        {
            this._ActuationId = actuationId;
        }

        [XmlAttribute]
        public Guid ActuationId
        {
            get { return _ActuationId; }
            set { _ActuationId = value; }
        }
    }
}
