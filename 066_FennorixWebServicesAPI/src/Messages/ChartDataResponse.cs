/*
 * Chart result rows, together with type and sort information for each dimension.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
	public class ChartDataResponse
	{
		public ChartDataItem[] Items { get; set; }
		public ChartDimensionInfo[] DimensionsInfo { get; set; }
	}
}
