namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// Form data given to Create; its Id is not used, because Create draws a new one.
/// </summary>
public class ReadonlyForm : FormBase, IForm
{
    public Guid TenantId { get; set; }
    public Guid TemplateVersionId { get; set; }
}
