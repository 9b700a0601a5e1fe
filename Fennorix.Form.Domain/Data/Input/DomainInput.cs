namespace Fennorix.Form.Domain.Data.Input;

public class DomainInput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
