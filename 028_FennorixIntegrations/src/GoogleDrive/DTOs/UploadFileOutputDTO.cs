/*
 * Plain holder of two strings, an Id and a ViewLink, with no logic.
 */
namespace Fennorix.Integrations.GoogleDrive.DTOs
{
    public class UploadFileOutputDTO
    {
        public string Id { get; set; }
        public string ViewLink { get; set; }
    }
}
