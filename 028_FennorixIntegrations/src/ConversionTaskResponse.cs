/// <summary>
/// Carries a task identifier and server name as two settable strings.
/// </summary>
public class ConversionTaskResponse
{
    public string TaskId { get; set; }
    public string Server { get; set; }
}
