/*
 * Lists the Guids of the charts to export in one request.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ExportChartsRequest
    {
        public Guid[] ChartIds { get; set; }
    }
}
