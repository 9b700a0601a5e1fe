namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// Storage of forms; Get may return null when no form has the id.
/// </summary>
public interface IFormRepository
{
    EditableForm? Get(Guid id);

    List<EditableForm> GetByVersion(Guid tenantId, Guid templateVersionId);

    void Save(EditableForm form);

    void Delete(Guid id);
}
