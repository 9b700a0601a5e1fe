/*
 * Rejects an upload input whose Content is null or zero bytes long by throwing a
 * FunctionalException with a resource message. Every other property passes unchecked.
 */
using Fennorix.Integrations.GoogleDrive.DTOs;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;

namespace Fennorix.Integrations.GoogleDrive.Validator
{
    public class GoogleDriveValidator
    {
        public static void Validate(UploadFileInputDTO input)
        {
            if (input.Content == null || input.Content.Length == 0)
            {
                throw new FunctionalException(Resources.AtLeastOneFileMustBeSelected);
            }
        }
    }
}
