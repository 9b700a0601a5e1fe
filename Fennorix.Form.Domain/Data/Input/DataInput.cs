namespace Fennorix.Form.Domain.Data.Input;

public class DataInput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
