namespace Fennorix.Form.Domain.Forms;

public class RenameFormInput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
