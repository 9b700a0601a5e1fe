namespace Fennorix.Form.ApplicationContracts.Roles.Output;

public class RoleOutputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
