namespace Qframework.Common.Logging
{
    /// <summary>
    /// The level a Backend API filter logs its checks at.
    /// </summary>
    public enum LogLevel
    {
        Debug
    }
}
