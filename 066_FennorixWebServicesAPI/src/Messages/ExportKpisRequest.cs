/*
 * Lists the Guids of the KPIs to export in one request.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ExportKpisRequest
    {
        public Guid[] KpiIds { get; set; }
    }
}
