namespace Fennorix.Form.ApplicationContracts.Roles.Input;

public class RoleInputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
