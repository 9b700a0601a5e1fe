/*
 * Wraps view definitions, referred to by full type name, for import.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportViewsRequest
    {
        public Fennorix.Export.Messages.Templates.ViewMessage[] Views { get; set; }
    }
}
