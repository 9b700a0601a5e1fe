/*
 * One entry in a signing list: which security member signs, their position in the order, and
 * whether they have signed and been notified.
 */
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class MemberToSignResponse
    {
        private bool _IsSigned;
        private Guid _SecurityMemberId;
        private int _SignOrder;
        private bool _IsNotified;
        
        /// <summary>
        /// Three members are marked XmlAttribute and written as attributes. SecurityMemberId has no
        /// such mark, so XmlSerializer writes it as a child element.
        /// </summary>
        [XmlAttribute]
        public bool IsSigned
        {
            get { return this._IsSigned; }
            set { this._IsSigned = value; }
        }

        public Guid SecurityMemberId
        {
            get { return this._SecurityMemberId; }
            set { this._SecurityMemberId = value; }
        }

        /// <summary>
        /// SignOrder is 0 unless set. Nothing here checks its range or that two members have
        /// different positions.
        /// </summary>
        [XmlAttribute]
        public int SignOrder
        {
            get { return this._SignOrder; }
            set { this._SignOrder = value; }
        }

        [XmlAttribute]
        public bool IsNotified
        {
            get { return this._IsNotified; }
            set { this._IsNotified = value; }
        }
    }

}
