namespace Fennorix.Form.Application.Forms;

public class PatchRequest
{
    public List<PatchOperationRequest> Operations { get; set; } = [];
}
