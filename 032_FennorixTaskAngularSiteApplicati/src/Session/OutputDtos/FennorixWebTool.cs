namespace Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;

/// <summary>
/// Web tools that can be authorized for the current user
/// </summary>
public enum FennorixWebTool
{
    /// <summary>
    /// Values are implicit, 0 to 3, and are AuthorizedTools keys; reordering changes them.
    /// </summary>
    FennorixWebSite,
    FennorixBPMWeb,
    FennorixGARVAVIK,
    FennorixSAMWeb
}
