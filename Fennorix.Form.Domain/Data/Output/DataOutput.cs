namespace Fennorix.Form.Domain.Data.Output;

public class DataOutput
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
