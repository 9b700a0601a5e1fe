/*
 * Copies the JSON reply objects read from the service into the library's own DTOs, one small
 * method per nested type. Each method returns null for a null source, so a missing section in the
 * reply stays null at every level. Lists are mapped element by element with Select and ToList,
 * which makes a null list stay null and a null element become a null element. The two public
 * methods are the entry points for creating and reading a sign process; the helpers cover tasks,
 * documents, results and signing information.
 */
using Fennorix.Integrations.Services.TuID;
using System;
using System.Linq;
using Newtonsoft.Json;
using Fennorix.Integrations.Properties;
using Fennorix.Integrations.TuID.Exceptions;
using Fennorix.Integrations.TuID.DTOs;
using Fennorix.Integrations.TuID.Services.ExternalDTOs.Response;

namespace Fennorix.Integrations.TuID
{
    internal static class TuIDMapper
    {
        /// <summary>
        /// A null external object gives a null result rather than an empty DTO, so callers must
        /// check for null.
        /// </summary>
        public static CreateSignProcessResponseDTO ToCreateSignProcessResponseDto(CreateSignProcessResponseExternalDTO external)
        {
            if (external == null) return null;
            return new CreateSignProcessResponseDTO
            {
                ProcessType = external.ProcessType,
                Id = external.Id,
                Self = external.Self,
                Tasks = ToTaskDto(external.Tasks),
                Documents = external.Documents?.Select(ToDocumentDto).ToList()
            };
        }

        /// <summary>
        /// The same helper serves both the create and get mappings, so a change here affects both
        /// replies.
        /// </summary>
        private static TaskDTO ToTaskDto(TaskResponseExternalDTO external)
        {
            if (external == null) return null;
            return new TaskDTO
            {
                Pending = external.Pending?.Select(ToPendingTaskDto).ToList()
            };
        }

        private static PendingTaskDTO ToPendingTaskDto(PendingTaskResponseExternalDTO external)
        {
            if (external == null) return null;
            return new PendingTaskDTO
            {
                Type = external.Type,
                Id = external.Id,
                Url = external.Url
            };
        }

        /// <summary>
        /// Copies the content string as given; it is not decoded or checked here.
        /// </summary>
        private static DocumentDTO ToDocumentDto(DocumentResponseExternalDTO external)
        {
            if (external == null) return null;
            return new DocumentDTO
            {
                Id = external.Id,
                Url = external.Url,
                Content = external.Content
            };
        }

        /// <summary>
        /// Adds Result and SigningInformation to the fields that the create mapping already copies.
        /// </summary>
        public static GetSignProcessResponseDTO ToGetSignProcessResponseDto(GetSignProcessResponseExternalDTO external)
        {
            if (external == null) return null;
            return new GetSignProcessResponseDTO
            {
                ProcessType = external.ProcessType,
                Id = external.Id,
                Self = external.Self,
                Result = ToResultDto(external.Result),
                Tasks = ToTaskDto(external.Tasks),
                Documents = external.Documents?.Select(ToDocumentDto).ToList(),
                SigningInformation = external.SigningInformation == null ? null : ToSigningInformationDto(external.SigningInformation)
            };
        }

        private static ResultDTO ToResultDto(ResultResponseExternalDTO external)
        {
            if (external == null) return null;
            return new ResultDTO { Status = external.Status };
        }

        private static SigningInformationDTO ToSigningInformationDto(SigningInformationResponseExternalDTO external)
        {
            if (external == null) return null;
            return new SigningInformationDTO
            {
                Labels = external.Labels,
                SignIdentity = ToSignIdentityDto(external.SignIdentity)
            };
        }

        /// <summary>
        /// Returns null when the reply names no sign identity; otherwise it copies only the id and
        /// url.
        /// </summary>
        private static SignIdentityDTO ToSignIdentityDto(SignIdentityResponseExternalDTO external)
        {
            if (external == null) return null;
            return new SignIdentityDTO { Id = external.Id, Url = external.Url };
        }
    }
}
