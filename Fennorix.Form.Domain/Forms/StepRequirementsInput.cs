namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// The data ids step Id requires; check-in reports those no form holds at that step.
/// </summary>
public class StepRequirementsInput
{
    public Guid Id { get; set; }
    public List<Guid> RequiredDataIds { get; set; } = [];
}
