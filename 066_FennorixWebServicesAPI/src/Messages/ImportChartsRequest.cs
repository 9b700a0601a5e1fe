/*
 * Wraps chart definitions from the export templates namespace for import.
 */
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportChartsRequest
    {
        public ChartMessage[] Charts { get; set; }
    }
}
