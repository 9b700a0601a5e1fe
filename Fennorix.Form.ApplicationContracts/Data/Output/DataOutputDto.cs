namespace Fennorix.Form.ApplicationContracts.Data.Output;

public class DataOutputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
