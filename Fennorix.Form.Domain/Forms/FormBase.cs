namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// The fields every form carries; Copy takes any form through this type.
/// </summary>
public class FormBase
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? Content { get; set; }
}
