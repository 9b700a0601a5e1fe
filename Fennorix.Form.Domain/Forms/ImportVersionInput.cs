namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// Forms to copy into VersionId, with ids remapped by ItemsIdMapping.
/// </summary>
public class ImportVersionInput
{
    public Guid VersionId { get; set; }
    public Guid TenantId { get; set; }
    public List<GuidItemMapping> ItemsIdMapping { get; set; } = [];
    public List<FormBase> Forms { get; set; } = [];
}
