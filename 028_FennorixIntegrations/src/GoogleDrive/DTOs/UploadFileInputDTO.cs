/*
 * Holds the inputs of one file upload: a name, a path, the file bytes, a replace flag and a
 * destination file name. GoogleDriveValidator checks only Content.
 */
namespace Fennorix.Integrations.GoogleDrive.DTOs
{
    public class UploadFileInputDTO
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public byte[] Content { get; set; }
        public bool ReplaceFile { get; set; }
        public string DestinationFileName { get; set; }

        /// <summary>
        /// Leaves every property at its default: null, or false for ReplaceFile.
        /// </summary>
        public UploadFileInputDTO() { }

        public UploadFileInputDTO(string name, string path, byte[] content, bool replaceFile, string destinationFileName)
        {
            Name = name;
            Path = path;
            Content = content;
            ReplaceFile = replaceFile;
            DestinationFileName = destinationFileName;
        }
    }
}
