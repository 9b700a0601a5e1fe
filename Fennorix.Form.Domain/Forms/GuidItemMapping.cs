namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// One id's replacement: OldId is to be read as NewId.
/// </summary>
public class GuidItemMapping
{
    public Guid OldId { get; set; }
    public Guid NewId { get; set; }
}
