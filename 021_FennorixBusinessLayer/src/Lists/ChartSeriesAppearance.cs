namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// A column drawn as a chart series (a measure or a dimension), with its color.
    /// </summary>
    public class ChartSeriesAppearance : ListColumnAppearance
    {
        public string Color { get; set; }
    }
}
