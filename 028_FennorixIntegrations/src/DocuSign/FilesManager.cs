/*
 * Checks a file extension against the fixed list of formats accepted for DocuSign conversion, and
 * throws a functional error that names the file when the extension is not on the list.
 */
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System;
using System.IO.Compression;

namespace Fennorix.Integrations.DocuSign
{
    public class FilesManager
    {
        /// <summary>
        /// Member names are lowercase so they can be matched directly against the lowercased
        /// extension.
        /// </summary>
        public enum FileFormat
        {
            doc,
            docm,
            docx,
            dot,
            dotm,
            dotx,
            htm,
            html,
            msg,
            pdf,
            rtf,
            txt,
            wpd,
            xps,
            bmp,
            gif,
            jpg,
            jpeg,
            png,
            tif,
            tiff,
            pot,
            potx,
            pps,
            ppt,
            pptm,
            pptx,
            csv,
            xls,
            xlsm,
            xlsx
        }
        /// <summary>
        /// Validates the extension of the file being converted their compatibility with the Docusign API
        /// <param name="extension"></param>
        /// <param name="fileName"></param>
        /// </summary>
        public static void ValidateDocumentExtension(string extension, string fileName)
        {
            // The extension must have no leading dot: pdf parses but .pdf does not. A null
            // extension throws on ToLower before any parsing happens.
            var isValideFormat = Enum.TryParse(extension.ToLower(), out FileFormat fileFormat);

            if (!isValideFormat)
            {
                throw new FunctionalException(String.Format(Resources.InvalidExtensionForDocuSign, fileName));
            }
        }
    }
}
