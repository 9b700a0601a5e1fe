namespace Welsato.Common
{
    /// <summary>
    /// Only two modes exist; adding one requires handling wherever modes are switched.
    /// </summary>
    public enum DossierViewMode
    {
        /// <summary>
        /// Every node in the tree is shown, regardless of permission.
        /// </summary>
        Full,

        /// Show nodes from root until the last one that the user has permission to see
        UntilLastNodeWithPermission
    }
}
