namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// The form operations; FormManager holds the rules for check-in, undo, cloning and import.
/// </summary>
public interface IFormManager
{
    EditableForm Create(ReadonlyForm form);

    EditableForm? Get(Guid id);

    EditableForm Save(EditableForm form);

    List<MissingElementOutput> CheckIn(Guid tenantId, Guid templateVersionId, List<StepRequirementsInput> steps);

    void UndoCheckOut(Guid tenantId, Guid templateVersionId);

    List<GuidItemMapping> CloneVersion(CloneVersionInput input);

    List<GuidItemMapping> ImportVersion(ImportVersionInput input);
}
