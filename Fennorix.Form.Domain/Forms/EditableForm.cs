using Fennorix.Form.Domain.Steps;

namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// A stored form: its working content and steps, and the content of its last check-in (none while it
/// has never been checked in).
/// </summary>
public class EditableForm : ReadonlyForm
{
    public List<StepData> Steps { get; set; } = [];
    public string? CheckedInContent { get; set; }
    public List<StepData>? CheckedInSteps { get; set; }
}
