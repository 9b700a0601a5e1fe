using System;
using Welsato.Common;
using Qframework.BackEnd.Messages;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages.Security;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// Message used to request client a pdf of an actuation.
    /// It may request a watemarked pdf, in which case, one watermark for each role of the user must be printed with the pdf.
    /// </summary>
    [Serializable]
    public class ActuationPdfRequest : ActuationRequest
    {
        private Boolean _RemoveWatermarks;


        /// <summary>
        /// Parameterless constructor required by XmlSerializer to rebuild this type.
        /// </summary>
        public ActuationPdfRequest()
        {
        }

        public ActuationPdfRequest(Guid actuationId, Boolean removeWatermarks) : base(actuationId)
        {
            // Repeats the assignment already made by the base constructor; the result is the same.
            this._ActuationId = actuationId;
            _RemoveWatermarks = removeWatermarks;
        }

        /// <summary>
        /// When false, the PDF is produced with one watermark for each of the user's roles, as
        /// described above.
        /// </summary>
        [XmlAttribute]
        public Boolean RemoveWatermarks
        {
            get { return _RemoveWatermarks; }
            set { _RemoveWatermarks = value; }
        }
    }
}
