using Fennorix.Form.Dtos.Input;
using Fennorix.Form.Dtos.Output;

namespace Fennorix.Form.ApplicationContracts.Forms;

/// <summary>
/// The form designer's service: the package designer creates forms, checks a version's forms in,
/// undoes its check-out, clones and imports them; the task site reads a form.
/// </summary>
public interface IFormAppService
{
    Task<ActionResultDto> CreateForm(CreateFormInputDto input);

    Task<FormOutputDto> GetForm(Guid id);

    Task<string> GetFormContent(Guid id);

    Task<FormWithJsonContent> SaveForm(FormWithJsonContent form);

    Task<List<MissingElementDto>> CheckIn(Guid tenantId, Guid versionId, List<StepRequirementsDto> steps);

    Task<ActionResultDto> UndoCheckOut(Guid tenantId, Guid versionId);

    Task<List<GuidItemMappingDto>> CloneVersion(CloneVersionInputDto input);

    Task<List<GuidItemMappingDto>> ImportVersion(ImportVersionInputDto input);
}
