namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// Copies the base version's forms into the new version, remapping ids by ItemsIdMapping.
/// </summary>
public class CloneVersionInput
{
    public Guid BaseTemplateVersionId { get; set; }
    public Guid NewTemplateVersionId { get; set; }
    public Guid TenantId { get; set; }
    public List<GuidItemMapping> ItemsIdMapping { get; set; } = [];
}
