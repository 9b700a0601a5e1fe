namespace Fennorix.Form.ApplicationContracts.Data;

public class DomainItemsDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
