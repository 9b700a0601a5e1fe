namespace Fennorix.Form.Domain.Roles.Input;

public class RoleInput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
