namespace Fennorix.Form.Domain.Steps;

/// <summary>
/// Both flags default to false when they are not given.
/// </summary>
public class CommentLogScope
{
    public bool Visible { get; set; }
    public bool Required { get; set; }
}
