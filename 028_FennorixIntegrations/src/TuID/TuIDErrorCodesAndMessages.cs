using System;
using System.Linq;
using System.Text;
using Fennorix.Integrations.Properties;

namespace Fennorix.Integrations.TuID
{
    /// <summary>
    /// Most messages are read from the resource file on each access, so they follow the current UI
    /// culture. A missing key yields null.
    /// </summary>
    public static class TuIDErrorCodesAndMessages
    {
        /// <summary>
        /// Message displayed when a request is not successful.
        /// </summary>
        public static string NotSuccessStatusCodeMessage => Resources.ResourceManager.GetString("TuID_NotSuccessStatusCodeMessage");

        /// <summary>
        /// Exception type name for process not found.
        /// </summary>
        public static string ProcessNotFoundException = "ProcessNotFoundException";

        /// <summary>
        /// Message displayed when configuration parameters are empty.
        /// </summary>
        public static string EmptyConfigurationParametersMessage => Resources.ResourceManager.GetString("TuID_EmptyConfigurationParametersMessage");

        /// <summary>
        /// Message displayed when the document to sign is empty.
        /// </summary>
        public static string DocumentWithoutContentMessage => Resources.ResourceManager.GetString("TuID_DocumentWithoutContentMessage");

        /// <summary>
        /// Message displayed when the signature X coordinate is invalid.
        /// </summary>
        public static string InvalidSignatureXMessage => Resources.ResourceManager.GetString("TuID_InvalidSignatureXMessage");

        /// <summary>
        /// Message displayed when the signature Y coordinate is invalid.
        /// </summary>
        public static string InvalidSignatureYMessage => Resources.ResourceManager.GetString("TuID_InvalidSignatureYMessage");

        /// <summary>
        /// Message displayed when the signature width is invalid.
        /// </summary>
        public static string InvalidSignatureWidthMessage => Resources.ResourceManager.GetString("TuID_InvalidSignatureWidthMessage");

        /// <summary>
        /// Message displayed when the signature height is invalid.
        /// </summary>
        public static string InvalidSignatureHeightMessage => Resources.ResourceManager.GetString("TuID_InvalidSignatureHeightMessage");

        /// <summary>
        /// Message displayed when the page for signing is invalid.
        /// </summary>
        public static string InvalidPageMessage => Resources.ResourceManager.GetString("TuID_InvalidPageMessage");

        /// <summary>
        /// Message displayed when the font size is invalid.
        /// </summary>
        public static string InvalidFontSizeMessage => Resources.ResourceManager.GetString("TuID_InvalidFontSizeMessage");

        /// <summary>
        /// Message displayed when the font style is invalid.
        /// </summary>
        public static string InvalidStyleMessage => Resources.ResourceManager.GetString("TuID_InvalidStyleMessage");

        /// <summary>
        /// Message displayed when the signature field is empty or contains invalid content.
        /// </summary>
        public static string SignatureFieldEmptyOrInvalidMessage => Resources.ResourceManager.GetString("TuID_SignatureFieldEmptyOrInvalidMessage");

        /// <summary>
        /// Gets the message when the signature field contains invalid JSON.
        /// </summary>
        /// <param name="errorMessage">The detailed error message from JSON parsing.</param>
        /// <returns>The formatted error message.</returns>
        public static string SignatureFieldInvalidJsonFormatMessage(string errorMessage) =>
            string.Format(Resources.ResourceManager.GetString("TuID_SignatureFieldInvalidJsonFormatMessage"), errorMessage);

        /// <summary>
        /// Message displayed when there are no pending tasks to process.
        /// </summary>
        public static string EmptyPendingTasksMessage => Resources.ResourceManager.GetString("TuID_EmptyPendingTasksMessage");

        /// <summary>
        /// Message displayed when the service does not return documents in the response.
        /// </summary>
        public static string EmptyDocumentsInResponseMessage => Resources.ResourceManager.GetString("TuID_EmptyDocumentsInResponseMessage");

        /// <summary>
        /// Message displayed when the document ID is empty or null.
        /// </summary>
        public static string EmptyDocumentIdMessage => Resources.ResourceManager.GetString("TuID_EmptyDocumentIdMessage");

        /// <summary>
        /// Message displayed when the signature process ID is null or empty.
        /// </summary>
        public static string EmptySignProcessIdMessage => Resources.ResourceManager.GetString("TuID_EmptySignProcessIdMessage");

        /// <summary>
        /// Message displayed when attempting to get a document but the document is not signed.
        /// </summary>
        public static string DocumentNotSignedMessage => Resources.ResourceManager.GetString("TuID_DocumentNotSignedMessage");
    }
}
