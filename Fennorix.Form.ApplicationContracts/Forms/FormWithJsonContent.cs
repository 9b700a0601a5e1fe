using Fennorix.Form.ApplicationContracts.Steps;
using Newtonsoft.Json.Linq;

namespace Fennorix.Form.ApplicationContracts.Forms;

/// <summary>
/// A form as the designer edits it: its content as a JSON object, and what it shows at each step.
/// </summary>
public class FormWithJsonContent
{
    public Guid Id { get; set; }
    public Guid TenantId { get; set; }
    public Guid TemplateVersionId { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public JObject? Content { get; set; }
    public List<StepDataDto> Steps { get; set; } = [];
}
