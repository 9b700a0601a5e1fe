/*
 * A form record with ids for itself, its tenant and its template version, plus name, description
 * and content strings.
 */
namespace Fennorix.Task.Angular.Site.Domain.Forms;

public class CustomForm
{
    public Guid Id { get; set; }
    public Guid TenantId { get; set; }
    public Guid TemplateVersionId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Content { get; set; }
}
