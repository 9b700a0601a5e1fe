namespace Fennorix.Form.Domain.Data.Output;

public class DomainOutput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
