namespace Fennorix.Form.ApplicationContracts.Data.Input;

public class DataInputDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
}
