/*
 * Exposes flow attachment operations by passing each call to the injected attachment manager and
 * wrapping its result for the caller. Uploads copy the manager's result into an output object and
 * pair it with a localized success message. Downloads map the input object to a domain request
 * with the inherited AutoMapper instance, call the manager, and map the result back. Deletion
 * turns an attachment exception into a failed result instead of letting it propagate. The class
 * holds no state beyond the manager.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.Domain.Attachments;
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Exceptions;

namespace Fennorix.Task.Angular.Site.Application.Attachments
{
    public class FlowAttachmentsAppService:FennorixTaskAngularSiteAppServiceBase,IFlowAttachmentsAppService
    {
        /// <summary>
        /// Set once in the constructor and shared by every operation; each public method delegates
        /// its real work here.
        /// </summary>
        private readonly IFlowAttachmentManager _flowAttachmentManager;

        public FlowAttachmentsAppService(IFlowAttachmentManager flowAttachmentManager)
        {
            _flowAttachmentManager = flowAttachmentManager;
        }

        public async Task<EntityActionResultDto<AttachmentDataOutputDto>> UploadTempAttachment(IFormFile file,
            string inputValue, Guid templateVersionId)
        {
            // Any exception thrown by the manager propagates unchanged; no failure result is built
            // here.
            var result = await _flowAttachmentManager.UploadTempAttachment(file, inputValue, templateVersionId);
            
            // Only the identifier, version, name and size are copied by hand; other members of the
            // manager's result are not passed on.
            var attachmentData =new AttachmentDataOutputDto
            {
                AttachId = result.AttachId,
                AttachVersion = result.AttachVersion,
                Name = result.Name,
                Size= result.Size,
            };

            return new EntityActionResultDto<AttachmentDataOutputDto>()
            {
                Message = Localize("AttachmentUploadedSuccessfully"),
                Entity = attachmentData
            };
        }

        /// <summary>
        /// Calls the same manager method with the same arguments as UploadTempAttachment, so the
        /// two return identical results for identical input.
        /// </summary>
        public async Task<EntityActionResultDto<AttachmentDataOutputDto>> UploadTempAttachmentAsGuest(IFormFile file, string inputValue,
            Guid templateVersionId)
        {
            var result = await _flowAttachmentManager.UploadTempAttachment(file, inputValue, templateVersionId);
            
            var attachmentData =new AttachmentDataOutputDto
            {
                AttachId = result.AttachId,
                AttachVersion = result.AttachVersion,
                Name = result.Name,
                Size= result.Size,
            };

            return new EntityActionResultDto<AttachmentDataOutputDto>()
            {
                Message = Localize("AttachmentUploadedSuccessfully"),
                Entity = attachmentData
            };
        }
        
        public async Task<AttachmentOutputDto> DownloadFlowAttachment(DownloadFlowAttachmentInputDto input)
        {
            // Both source and destination types are named so AutoMapper applies the map configured
            // between exactly these two types.
            var domainRequest = Mapper.Map<DownloadFlowAttachmentInputDto, DownloadFlowAttachmentRequest>(input);

            var result = await _flowAttachmentManager.DownloadFlowAttachment(domainRequest);

            return Mapper.Map<AttachmentOutputDto>(result);
        }
        
        public async Task<AttachmentOutputDto> DownloadFlowAttachmentAsGuest(DownloadFlowAttachmentAsGuestInputDto input)
        {
            var domainRequest = Mapper.Map<DownloadFlowAttachmentAsGuestInputDto, DownloadFlowAttachmentAsGuestRequest>(input);

            // The guest request goes to the DownloadFlowAttachment overload that is chosen by its
            // argument type.
            var result = await _flowAttachmentManager.DownloadFlowAttachment(domainRequest);

            return Mapper.Map<AttachmentOutputDto>(result);
        }

        public async Task<ActionResultDto> DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version)
        {
            try
            {
                await _flowAttachmentManager.DeleteAttachment(flowId, taskId, taskToId, attachId, version);

                return new ActionResultDto()
                {
                    Success = true,
                    Message = Localize("DeleteAttachmentSucceeded")
                };

            }catch(AttachmentException exc)
            {
                // Only AttachmentException is handled; any other exception escapes to the caller.
                // The log entry carries the same localized text as the returned message.
                Logger.LogError(exc, Localize("DeleteAttachmentFailed"));
                return new ActionResultDto
                {
                    Success = false,
                    Message = Localize("DeleteAttachmentFailed")
                };
            }
        }

    }
}
