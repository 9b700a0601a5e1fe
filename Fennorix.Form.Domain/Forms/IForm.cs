namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// The read side of a form, bound to one tenant and template version.
/// </summary>
public interface IForm
{
    Guid Id { get; }
    Guid TenantId { get; }
    Guid TemplateVersionId { get; }
    string? Name { get; }
    string? Description { get; }
    string? Content { get; }
}
