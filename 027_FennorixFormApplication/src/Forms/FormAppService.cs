using Fennorix.Form.ApplicationContracts.Forms;
using Fennorix.Form.Domain.Forms;
using Fennorix.Form.Dtos.Input;
using Fennorix.Form.Dtos.Output;

namespace Fennorix.Form.Application.Forms;

/// <summary>
/// The form designer's operations over the form manager, mapped with the application's profile.
/// </summary>
public class FormAppService(IFormManager formManager) : FennorixFormAppServiceBase, IFormAppService
{
    /// <summary>
    /// Every method runs synchronously and returns an already completed task.
    /// </summary>
    public Task<ActionResultDto> CreateForm(CreateFormInputDto input)
    {
        // The new form's Id goes back to the caller as ObjectId, along with a localized message.
        var form = formManager.Create(Mapper.Map<ReadonlyForm>(input));
        return Task.FromResult(new ActionResultDto { ObjectId = form.Id, Message = Localize("FormCreated") });
    }

    public Task<FormOutputDto> GetForm(Guid id)
    {
        return Task.FromResult(Mapper.Map<IForm, FormOutputDto>(Find(id)));
    }

    public Task<string> GetFormContent(Guid id)
    {
        // A form without content yields an empty string, never null; an unknown id throws instead.
        return Task.FromResult(Find(id).Content ?? string.Empty);
    }

    public Task<FormWithJsonContent> SaveForm(FormWithJsonContent form)
    {
        var saved = formManager.Save(Mapper.Map<EditableForm>(form));
        return Task.FromResult(Mapper.Map<FormWithJsonContent>(saved));
    }

    public Task<List<MissingElementDto>> CheckIn(Guid tenantId, Guid versionId, List<StepRequirementsDto> steps)
    {
        var missing = formManager.CheckIn(tenantId, versionId, Mapper.Map<List<StepRequirementsInput>>(steps));
        return Task.FromResult(Mapper.Map<List<MissingElementDto>>(missing));
    }

    public Task<ActionResultDto> UndoCheckOut(Guid tenantId, Guid versionId)
    {
        formManager.UndoCheckOut(tenantId, versionId);
        return Task.FromResult(new ActionResultDto { Message = Localize("CheckOutUndone") });
    }

    public Task<List<GuidItemMappingDto>> CloneVersion(CloneVersionInputDto input)
    {
        return Task.FromResult(Mapper.Map<List<GuidItemMappingDto>>(formManager.CloneVersion(Mapper.Map<CloneVersionInput>(input))));
    }

    public Task<List<GuidItemMappingDto>> ImportVersion(ImportVersionInputDto input)
    {
        return Task.FromResult(Mapper.Map<List<GuidItemMappingDto>>(formManager.ImportVersion(Mapper.Map<ImportVersionInput>(input))));
    }

    private EditableForm Find(Guid id)
    {
        // Every lookup goes through here, so a missing form raises KeyNotFoundException with
        // localized text rather than returning null.
        return formManager.Get(id) ?? throw new KeyNotFoundException(Localize("FormNotFound"));
    }
}
