/*
 * Defines the AutoMapper maps between API DTOs and domain models in the application layer. Most
 * maps copy members by matching names, and several pairs are declared in both directions so the
 * same shapes can go into and come out of the domain. Form content gets custom handling:
 * EditableForm stores it as a JSON string and FormWithJsonContent carries it as a parsed JObject.
 * The private Newtonsoft.Json helpers at the bottom convert between the two.
 */
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.Form.ApplicationContracts.Data;
using Fennorix.Form.ApplicationContracts.Data.Input;
using Fennorix.Form.ApplicationContracts.Data.Output;
using Fennorix.Form.ApplicationContracts.Forms;
using Fennorix.Form.ApplicationContracts.Roles.Input;
using Fennorix.Form.ApplicationContracts.Roles.Output;
using Fennorix.Form.ApplicationContracts.Session.OutputDtos;
using Fennorix.Form.ApplicationContracts.Steps;
using Fennorix.Form.Domain.Data;
using Fennorix.Form.Domain.Data.Input;
using Fennorix.Form.Domain.Data.Output;
using Fennorix.Form.Domain.Forms;
using Fennorix.Form.Domain.Roles.Input;
using Fennorix.Form.Domain.Roles.Output;
using Fennorix.Form.Domain.Session;
using Fennorix.Form.Domain.Steps;
using Fennorix.Form.Dtos.Input;
using Fennorix.Form.Dtos.Output;

namespace Fennorix.Form.Application;

public class FennorixFormApplicationMappingProfile : Profile
{
    public FennorixFormApplicationMappingProfile()
    {
        // Create and update inputs both map onto ReadonlyForm, so a member with a matching name on
        // either DTO is copied into the domain form.
        CreateMap<CreateFormInputDto, ReadonlyForm>();
        CreateMap<IForm, FormOutputDto>();
        CreateMap<FormListQueryParametersInputDto, FormListQueryParameters>();
        CreateMap<UpdateFormInputDto, ReadonlyForm>();
        CreateMap<DataOutput, DataOutputDto>();
        // Clone version, step data, guid item mapping and comment log scope are each mapped both
        // ways.
        CreateMap<CloneVersionInput, CloneVersionInputDto>();
        CreateMap<CloneVersionInputDto, CloneVersionInput>();
        CreateMap<GuidItemMapping, GuidItemMappingDto>();
        CreateMap<StepData, StepDataDto>();
        CreateMap<StepDataDto, StepData>();
        CreateMap<StepsScopeDto, StepsScope>();
        CreateMap<GuidItemMappingDto, GuidItemMapping>();
        CreateMap<CommentLogScope, CommentLogScopeDto>();
        CreateMap<CommentLogScopeDto, CommentLogScope>();
        CreateMap<RoleInputDto, RoleInput>();
        CreateMap<DataInputDto, DataInput>();
        CreateMap<ScopeDataItem, ScopeDataItemDto>();
        CreateMap<ScopeRoleItem, ScopeRoleItemDto>();
        CreateMap<ScopeDataItemDto, ScopeDataItem>();
        CreateMap<ScopeRoleItemDto, ScopeRoleItem>();
        CreateMap<PatchRequestDto, Forms.PatchRequest>();
        CreateMap<DomainInputDto, DomainInput>();
        CreateMap<DomainOutputDto, DomainOutput>();
        CreateMap<DomainOutput, DomainOutputDto>();
        CreateMap<DomainItemsDto, DomainItems>();
        CreateMap<DomainItems, DomainItemsDto>();
        CreateMap<PatchOperationRequestDto, Forms.PatchOperationRequest>();
        CreateMap<RoleOutput, RoleOutputDto>();
        CreateMap<PagedResult<ReadonlyForm>, PagedActionResultDto<FormOutputDto>>();
        // Covers every string-to-JObject member mapping in this profile by parsing the string as
        // JSON, so the text {"a":1} becomes a JObject whose property a is 1.
        CreateMap<string, JObject>().ConvertUsing(src => Deserialize<JObject>(src));
        // Content is written back as a JSON string, so a JObject holding a = 1 becomes the compact
        // text {"a":1} under default Newtonsoft settings.
        CreateMap<FormWithJsonContent, EditableForm>()
            .ForMember(dest => dest.Content, opt => opt.MapFrom(src => Serialize(src.Content)));

        // Reverses the map above, parsing stored text into a JObject, and text that is not valid
        // JSON makes deserialization throw.
        CreateMap<EditableForm, FormWithJsonContent>()
            .ForMember(trg => trg.Content, opt => opt.MapFrom(src => Deserialize<JObject>(src.Content)));
        CreateMap<CurrentUser, CurrentUserOutputDto>();
        CreateMap<ImportFormInputDto, FormBase>();
        CreateMap<ImportVersionInputDto, ImportVersionInput>();
        CreateMap<RenameFormInputDto, RenameFormInput>();
        CreateMap<StepRequirementsDto, StepRequirementsInput>();
        CreateMap<StepRequirementsInput, StepRequirementsDto>();
        CreateMap<MissingElementOutput, MissingElementDto>();
        CreateMap<MissingElementDto, MissingElementOutput>();
    }

    /// <summary>
    /// Uses Newtonsoft's default settings, with no custom converters.
    /// </summary>
    private T Deserialize<T>(string src)
    {
        return JsonConvert.DeserializeObject<T>(src)!;
    }

    private string Serialize(object src)
    {
        return JsonConvert.SerializeObject(src)!;
    }
}
