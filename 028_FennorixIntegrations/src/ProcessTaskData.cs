/// <summary>
/// Groups a task id, server, and server-side and original file names.
/// </summary>
public class ProcessTaskData
{
    public string TaskId { get; set; }
    public string Server { get; set; }
    public string ServerFilename { get; set; }
    public string OriginalFileName { get; set; }
}
