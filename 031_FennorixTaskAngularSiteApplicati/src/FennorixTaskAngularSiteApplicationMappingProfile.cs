/*
 * Defines the AutoMapper conversions in both directions: domain models become output DTOs for
 * callers, and input DTOs become domain requests for the managers. Most maps copy members whose
 * names match, and a few rename or compute a member. Application services such as the task service
 * use these pairs when they call Mapper.Map.
 */
using AutoMapper;
using HeyRed.Mime;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;
using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Data;
using Fennorix.Task.Angular.Site.Domain.DataDomain;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Forms;
using Fennorix.Task.Angular.Site.Domain.Roles;
using Fennorix.Task.Angular.Site.Domain.Session;
using Fennorix.Task.Angular.Site.Domain.Steps;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using FlowRoleInputDto = Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos.FlowRoleInputDto;
using RoleMemberInputDto = Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos.RoleMemberInputDto;

namespace Fennorix.Task.Angular.Site.Application
{
    public class FennorixTaskAngularSiteApplicationMappingProfile : Profile
    {
        public FennorixTaskAngularSiteApplicationMappingProfile()
        {
            CreateMap<CustomForm, CustomFormOutputDto>();

            CreateMap<FlowData, FlowDataOutputDto>();

            CreateMap<FlowRole, FlowRoleOutputDto>();

            CreateMap<ResponsesConfiguration, ResponsesConfigurationOutputDto>();

            CreateMap<TemplateRoleMember, TemplateRoleMemberOutputDto>();

            CreateMap<StartFlowRenderInfo, StartFlowRenderInfoOutputDto>();

            CreateMap<StartFlowResult, StartFlowResultOutputDto>();

            // Data coming from the client becomes a domain FlowRole, the reverse of the output map
            // above.
            CreateMap<FlowRoleInputDto, FlowRole>();

            CreateMap<RoleMemberInputDto, TemplateRoleMember>();

            CreateMap<FlowComment, FlowCommentOutputDto>();

            CreateMap<TaskResponse, TaskResponseOutputDto>();

            CreateMap<Scope, ScopeOutputDto>();

            CreateMap<CommentScope, CommentScopeOutputDto>();

            CreateMap<AttachmentsScope, AttachmentsScopeOutputDto>();

            CreateMap<FlowDataDomain, DomainOutputDto>();

            CreateMap<ControlConfiguration, ControlConfigurationOutputDto>();

            CreateMap<CurrentUser, CurrentUserOutputDto>();

            CreateMap<DownloadFlowAttachmentInputDto, DownloadFlowAttachmentRequest>();

            CreateMap<DownloadFlowAttachmentAsGuestInputDto, DownloadFlowAttachmentAsGuestRequest>();

            // MimeType is looked up from the file name's extension, so "report.pdf" gives
            // "application/pdf", and Id comes from AttachId. Other members copy by name.
            CreateMap<AttachmentMessageBase, AttachmentOutputDto>()
                .ForMember(dest => dest.MimeType, opt => opt.MapFrom(src => MimeTypesMap.GetMimeType(src.Name)))
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.AttachId));

            // The domain calls the collections FlowDatas and FlowRoles, while the DTO calls them
            // Data and Roles, so name matching alone would not fill them. Their elements convert
            // through the FlowData and FlowRole maps above.
            CreateMap<TaskRenderInfo, TaskRenderInfoOutputDto>()
                .ForMember(dest => dest.Data, opt => opt.MapFrom(src => src.FlowDatas))
                .ForMember(dest => dest.Roles, opt => opt.MapFrom(src => src.FlowRoles));

            // Applies the same renaming to the guest variant, which needs its own map because both
            // types differ.
            CreateMap<GuestTaskRenderInfo, GuestTaskRenderInfoOutputDto>()
                .ForMember(dest => dest.Data, opt => opt.MapFrom(src => src.FlowDatas))
                .ForMember(dest => dest.Roles, opt => opt.MapFrom(src => src.FlowRoles));

            CreateMap<AttachmentDataInputDto, NewAttachmentMessage>();

            // The client speaks of tasks, while the manager's request uses flow steps, so TaskId
            // becomes FlowStepId and TaskToId becomes FlowStepToId. RespondTask in the task
            // service relies on this.
            CreateMap<RespondTaskInputDto, TaskResponseRequest>()
                .ForMember(dest => dest.FlowStepId, opt => opt.MapFrom(src => src.TaskId))
                .ForMember(dest => dest.FlowStepToId, opt => opt.MapFrom(src => src.TaskToId));

            // Guest responses rename the same two ids, and the task service sets TenantId on the
            // result after this map runs.
            CreateMap<RespondTaskAsGuestInputDto, GuestTaskResponseRequest>()
                .ForMember(dest => dest.FlowStepId, opt => opt.MapFrom(src => src.TaskId))
                .ForMember(dest => dest.FlowStepToId, opt => opt.MapFrom(src => src.TaskToId));

            CreateMap<AttachmentDataInputDto, NewAttachmentMessage>();
            
            // The flow start inputs are written with their full namespaces because their short
            // names are not imported in this file.
            CreateMap<ApplicationContracts.Flows.InputDtos.StartFlowInputDto, StartFlowRequest>();

            CreateMap<ApplicationContracts.Flows.InputDtos.StartFlowAsGuestInputDto, StartFlowAsGuestRequest>();
        }
    }
}
