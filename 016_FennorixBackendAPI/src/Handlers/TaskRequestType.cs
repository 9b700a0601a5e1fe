namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Whether a flow or task request comes from a session's user or from a guest's token.
    /// </summary>
    public enum TaskRequestType
    {
        User,
        Guest
    }
}
