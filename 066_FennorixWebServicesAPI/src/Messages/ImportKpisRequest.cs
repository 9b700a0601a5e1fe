/*
 * Wraps KPI definitions from the export templates namespace for import.
 */
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportKpisRequest
    {
        public KpiMessage[] Kpis { get; set; }
    }
}
