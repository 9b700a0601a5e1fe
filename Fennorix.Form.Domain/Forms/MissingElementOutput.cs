namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// A data id that a step requires and no form of the version holds there.
/// </summary>
public class MissingElementOutput
{
    public Guid StepId { get; set; }
    public Guid ElementId { get; set; }
}
