namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Where a package validation finds the package the request is about.
    /// </summary>
    public enum PackageRequestType
    {
        URL,
        DataId,
        FlowId,
        RoleId,
        DomainId,
        Task,
        SegmentStep,
        GetById,
        ManagementDashboards,
        BasicModification,
        ByTemplateView,
        Primary,
        ByFlow,
        ByClient
    }
}
