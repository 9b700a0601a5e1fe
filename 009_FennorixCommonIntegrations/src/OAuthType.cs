namespace Fennorix.Common.Integrations
{
    /// <summary>
    /// Members take the implicit values 0 to 4, so reordering them changes what stored numeric text
    /// parses to.
    /// </summary>
    public enum OAuthType
    {
        GoogleDrive,
        Dropbox,
        OneDrive,
        Outlook,
        SharePoint
    }
}
