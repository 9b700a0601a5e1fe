namespace Fennorix.Form.Domain.Roles.Output;

public class RoleOutput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
