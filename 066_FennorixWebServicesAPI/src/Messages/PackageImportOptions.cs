/*
 * Two flags that control a package import.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class PackageImportOptions
    {
        public bool UpdateTemplateParameters { get; set; }

        public bool FixMissingReferences { get; set; }
    }
}
