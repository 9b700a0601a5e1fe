/*
 * Wraps dashboard definitions, referred to by full type name, for import.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportDashboardsMessage
    {
        public Fennorix.Export.Messages.Templates.DashboardMessage[] Dashboards { get; set; }
    }
}
