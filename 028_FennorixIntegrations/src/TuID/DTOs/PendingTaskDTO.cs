/*
 * A pending task of a signing process: its type, id and URL.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class PendingTaskDTO
    {
        public string Type { get; set; }
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
