namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Where an organization node validation reads the identifier.
    /// </summary>
    public enum OrganizationNodeIdPosition
    {
        QueryString,
        Body,
        Reserved
    }
}
