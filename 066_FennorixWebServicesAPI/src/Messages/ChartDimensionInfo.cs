/*
 * Describes one chart dimension: its data type and whether sorting uses its text.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
	public class ChartDimensionInfo
	{
		public string DataType { get; set; }
		public bool SortByText { get; set; }
	}
}
