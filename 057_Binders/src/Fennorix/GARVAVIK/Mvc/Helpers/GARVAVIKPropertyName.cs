namespace Fennorix.GARVAVIK.Mvc.Helpers
{
    /// <summary>
    /// The names of the organization site's form properties and groups, which its scripts read.
    /// </summary>
    public enum GARVAVIKPropertyName
    {
        MainForm,
        TableGroup,
        NodeId,
        MemberId,
        ReferencesIn,
        GroupTable,
        PermissionsGroup,
        PermissionItemsControl,
        OperationTrackingGrid,
        ShowOnlyWorkQueuePermissions
    }
}
