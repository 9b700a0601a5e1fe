/// <summary>
/// Carries a single status string with a public getter and setter.
/// </summary>
public class ProcessTaskResponse
{
    public string Status { get; set; }
}
