namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// The check-out state a package validation asks of the package.
    /// </summary>
    public enum CheckOutStatusRequired
    {
        No,
        Yes,
        WithoutCheckOut
    }
}
