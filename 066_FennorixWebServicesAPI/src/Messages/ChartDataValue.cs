/*
 * Holds a chart value as a key paired with its display text.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ChartDataValue
    {
        public string Key { get; set; }
        public string Text { get; set; }
    }
}
