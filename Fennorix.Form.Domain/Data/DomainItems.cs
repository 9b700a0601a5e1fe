namespace Fennorix.Form.Domain.Data;

public class DomainItems
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
