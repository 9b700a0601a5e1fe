/*
 * Asks for a chart's data by package and chart Guid, with parameter values.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ChartDataRequest
	{
		public Guid PackageId { get; set; }
		public Guid ChartId { get; set; }
		public ParameterValue[] ParameterValues { get; set; }

    }
}
