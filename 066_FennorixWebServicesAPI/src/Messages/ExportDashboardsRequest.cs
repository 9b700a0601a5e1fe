/*
 * Lists the Guids of the dashboards to export in one request.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ExportDashboardsRequest
    {
        public Guid[] DashboardIds { get; set; }
    }
}
