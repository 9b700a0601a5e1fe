/*
 * One chart point: a measure value plus its dimension values.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
	public class ChartDataItem
	{
		public ChartDataValue MeasureValue { get; set; }
		public ChartDataValue[] DimensionValues { get; set; }
	}
}
