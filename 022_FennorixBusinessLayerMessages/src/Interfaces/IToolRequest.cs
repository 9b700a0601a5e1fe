namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one tool of the platform, checked against the caller's rights on it.
    /// </summary>
    public interface IToolRequest
    {
        string ToolName { get; }
    }
}
