/*
 * Links one security member (user or group, by id, name and type) to an actuation as a
 * notification addressee. It is a plain serializable holder whose properties read and write their
 * own fields.
 */
using Qframework.Common;
using Welsato.BusinessLayer.Messages.Security;
using System;


namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class ActuationNotificationAddresseeMessage: IActuationMessage
    {
        #region Members
        private Guid _ActuationID;
        private Guid _MemberID;
        private string _MemberName;
        private SecurityMemberType _MemberType;
        #endregion Members

        #region Properties
        public SecurityMemberType MemberType
        {
            get { return _MemberType; }
            set { _MemberType = value; }
        }
        public Guid MemberId
        {
            get { return _MemberID; }
            set { _MemberID = value; }
        }
        public string MemberName
        {
            get { return _MemberName; }
            set { _MemberName = value; }
        }
        /// <summary>
        /// The property is spelled ActuationId to satisfy IActuationMessage, while the backing
        /// field is spelled _ActuationID.
        /// </summary>
        public Guid ActuationId
        {
            get { return _ActuationID; }
            set { _ActuationID = value; }
        }
        #endregion Properties
    }
}
