namespace Fennorix.Form.Domain.Forms;

public class FormListQueryParameters
{
    public Guid TemplateVersionId { get; set; }
}
