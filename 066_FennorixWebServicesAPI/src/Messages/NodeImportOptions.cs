/*
 * Two flags that control an organization node import.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class NodeImportOptions
    {
        public bool FixMissingReferences { get; set; }
        public bool UpdateCalendars { get; set; }
    }
}
