namespace Fennorix.BusinessLayer.Messages.Indicators
{
    /// <summary>
    /// The names of the figures of a licence usage indicator (LicenseUsageIndicatorModel.Figures).
    /// </summary>
    public static class LicenseUsageFigures
    {
        public const string EnabledUsers = "EnabledUsers";

        public const string AvailableLicenses = "AvailableLicenses";
    }
}
