namespace Fennorix.BusinessLayer.Templates.Views
{
    /// <summary>
    /// The value a KPI's formula gives over the rows its constraints select.
    /// </summary>
    public class KpiData
    {
        public decimal Value { get; set; }
    }
}
