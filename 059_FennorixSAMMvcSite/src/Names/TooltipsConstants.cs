namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The tenant form's tooltips.
    /// </summary>
    public static class TooltipsConstants
    {
        /// <summary>
        /// Each value equals its constant's name; keep the two equal when adding one.
        /// </summary>
        public const string TenantNamePanelTooltip = "TenantNamePanelTooltip";
        public const string TenantId = "TenantId";
        public const string TenantTypePanelTooltip = "TenantTypePanelTooltip";
        public const string TenantUrlDomainPanelTooltip = "TenantUrlDomainPanelTooltip";
        public const string TenantIsActivePanelTooltip = "TenantIsActivePanelTooltip";
    }
}
