/*
 * Adds the raw PDF bytes of an imported actuation to everything NewActuationMessage carries.
 */
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class ImportActuationMessage : NewActuationMessage
    {
        private byte[] _PdfContent;

        /// <summary>
        /// This holds the same text as the literal in
        /// NewActuationMessage.ExternalActuationTemplateId, so changing one without the other
        /// splits the string and Guid forms apart.
        /// </summary>
        public static readonly String EXTERNAL_ACTUATION_PROCEDURE_TEMPLATE_BASE_ID = "5e34ceccbb6d3b25803668e9";

        public byte[] PdfContent
        {
            get { return this._PdfContent; }
            set { this._PdfContent = value; }
        }
    }
}
