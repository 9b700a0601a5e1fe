namespace Fennorix.Form.ApplicationContracts.Data.Input;

public class DomainInputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
