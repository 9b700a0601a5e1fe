namespace Fennorix.Form.ApplicationContracts.Steps;

/// <summary>
/// Whether a step shows its comment log, and whether a comment is required.
/// </summary>
public class CommentLogScopeDto
{
    public bool Visible { get; set; }
    public bool Required { get; set; }
}
