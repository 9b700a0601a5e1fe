/*
 * Carries a generated cover PDF for a dossier, with its page count and creation time.
 */
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class NewDossierCoverMessage
    {
        private Guid _DossierId;
        private Byte[] _CoverPdf;
        private int _AmountPages;
        private DateTime _CreationDate;

        [XmlAttribute()]
        public Guid DossierId
        {
            get { return this._DossierId; }
            set { this._DossierId = value; }
        }

        /// <summary>
        /// With no XmlAttribute, this byte array is written as an element, which XmlSerializer
        /// encodes as base64 text.
        /// </summary>
        public Byte[] CoverPdf
        {
            get { return this._CoverPdf; }
            set { this._CoverPdf = value; }
        }

        /// <summary>
        /// The page count is set separately from CoverPdf. Nothing here counts pages in the bytes,
        /// so the sender must keep the two consistent.
        /// </summary>
        [XmlAttribute()]
        public int AmountPages
        {
            get { return this._AmountPages; }
            set { this._AmountPages = value; }
        }

        [XmlAttribute()]
        public DateTime CreationDate
        {
            get { return this._CreationDate; }
            set { this._CreationDate = value; }
        }
    }
}
