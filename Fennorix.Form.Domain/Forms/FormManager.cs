using Fennorix.Form.Domain.Steps;

namespace Fennorix.Form.Domain.Forms;

/// <summary>
/// The designer forms of template versions. A version's forms are edited as working copies while
/// the version is checked out; check-in keeps the working copies and names the data a step requires
/// that none of the version's forms holds at that step; undoing the check-out goes back to the last
/// check-in and drops the forms made since. Cloning and importing copy forms into a version under
/// new ids, with the ids of data and roles mapped in their content and steps.
/// </summary>
public class FormManager(IFormRepository formRepository) : FennorixFormDomainServiceBase, IFormManager
{
    /// <summary>
    /// Create, Save and Copy store this instead of null content.
    /// </summary>
    private const string EmptyContent = "{}";

    public EditableForm Create(ReadonlyForm form)
    {
        var created = new EditableForm
        {
            Id = Guid.NewGuid(),
            TenantId = form.TenantId,
            TemplateVersionId = form.TemplateVersionId,
            Name = form.Name,
            Description = form.Description,
            Content = form.Content ?? EmptyContent
        };
        formRepository.Save(created);
        return created;
    }

    public EditableForm? Get(Guid id) => formRepository.Get(id);

    public EditableForm Save(EditableForm form)
    {
        // Only an existing form can be saved. Only name, description, content and steps are taken,
        // so tenant, version and checked-in state stay as stored.
        var stored = formRepository.Get(form.Id) ?? throw new KeyNotFoundException(Localize("FormNotFound"));
        stored.Name = form.Name;
        stored.Description = form.Description;
        stored.Content = form.Content ?? EmptyContent;
        stored.Steps = form.Steps;
        formRepository.Save(stored);
        return stored;
    }

    public List<MissingElementOutput> CheckIn(Guid tenantId, Guid templateVersionId, List<StepRequirementsInput> steps)
    {
        var forms = formRepository.GetByVersion(tenantId, templateVersionId);
        // A required data id is missing when no form of the version has that step holding that
        // data. For example, step S requiring A and B, with one form holding only A at S, gives
        // one entry (S, B). A repeated required id gives repeated entries.
        var missing = steps
            .SelectMany(step => step.RequiredDataIds
                .Where(dataId => !forms.Any(form => form.Steps.Any(s => s.StepId == step.Id && s.Data.Any(d => d.DataId == dataId))))
                .Select(dataId => new MissingElementOutput { StepId = step.Id, ElementId = dataId }))
            .ToList();

        // Every form is checked in even when data is missing; the result only reports it.
        foreach (var form in forms)
        {
            form.CheckedInContent = form.Content;
            form.CheckedInSteps = form.Steps;
            formRepository.Save(form);
        }
        return missing;
    }

    public void UndoCheckOut(Guid tenantId, Guid templateVersionId)
    {
        foreach (var form in formRepository.GetByVersion(tenantId, templateVersionId))
        {
            // Never checked in, so made since the last check-in: it is removed.
            if (form.CheckedInContent == null)
            {
                formRepository.Delete(form.Id);
                continue;
            }
            form.Content = form.CheckedInContent;
            // A check-in without steps comes back with no steps.
            form.Steps = form.CheckedInSteps ?? [];
            formRepository.Save(form);
        }
    }

    public List<GuidItemMapping> CloneVersion(CloneVersionInput input)
    {
        // Copies the last checked-in state, or the working copy for a form never checked in.
        return formRepository.GetByVersion(input.TenantId, input.BaseTemplateVersionId)
            .Select(form => Copy(form, form.CheckedInContent ?? form.Content, form.CheckedInSteps ?? form.Steps,
                input.TenantId, input.NewTemplateVersionId, input.ItemsIdMapping))
            .ToList();
    }

    public List<GuidItemMapping> ImportVersion(ImportVersionInput input)
    {
        return input.Forms
            .Select(form => Copy(form, form.Content, [], input.TenantId, input.VersionId, input.ItemsIdMapping))
            .ToList();
    }

    private GuidItemMapping Copy(FormBase form, string? content, List<StepData> steps, Guid tenantId, Guid templateVersionId, List<GuidItemMapping> itemsIdMapping)
    {
        // Ids without a mapping stay as they are.
        Guid Map(Guid id) => itemsIdMapping.FirstOrDefault(m => m.OldId == id)?.NewId ?? id;

        var copy = new EditableForm
        {
            Id = Guid.NewGuid(),
            TenantId = tenantId,
            TemplateVersionId = templateVersionId,
            Name = form.Name,
            Description = form.Description,
            Content = itemsIdMapping.Aggregate(content ?? EmptyContent,
                (text, m) => text.Replace(m.OldId.ToString(), m.NewId.ToString(), StringComparison.OrdinalIgnoreCase)),
            Steps = steps.Select(step => new StepData
            {
                StepId = step.StepId,
                Data = step.Data.Select(d => new ScopeDataItem { DataId = Map(d.DataId), Scope = d.Scope }).ToList(),
                Roles = step.Roles.Select(r => new ScopeRoleItem { RoleId = Map(r.RoleId), Scope = r.Scope }).ToList(),
                CommentLog = step.CommentLog
            }).ToList()
        };
        formRepository.Save(copy);
        // Maps the source form's id to its copy's, so the caller can remap references.
        return new GuidItemMapping { OldId = form.Id, NewId = copy.Id };
    }
}
