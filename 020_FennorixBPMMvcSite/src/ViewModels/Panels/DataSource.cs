namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The names the data sources' panels give the page.
    /// </summary>
    public static class DataSource
    {
        public const string TypePropertyName = "DataSourceType";
    }
}
