/// <summary>
/// Bundles a target URL, task id, file name and raw file bytes.
/// </summary>
public class UploadFileRequest
{
    public string Url { get; set; }
    public string TaskId { get; set; }
    public string FileName { get; set; }
    public byte[] FileBytes { get; set; }
}
