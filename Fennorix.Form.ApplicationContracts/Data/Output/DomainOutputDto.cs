namespace Fennorix.Form.ApplicationContracts.Data.Output;

public class DomainOutputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
