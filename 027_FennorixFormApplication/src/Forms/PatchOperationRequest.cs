namespace Fennorix.Form.Application.Forms;

public class PatchOperationRequest
{
    public string? Op { get; set; }
    public string? Path { get; set; }
    public string? Value { get; set; }
}
