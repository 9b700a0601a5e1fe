/*
 * Carries one template version as output data: the constructor sets the version and template
 * identifiers, and every collection property starts as an empty list, so callers can add to it
 * without a null check.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Output
{
    [Serializable]
    public class TemplateVersionOutputDto
    {
        public TemplateVersionOutputDto(Guid id, Guid templateId)
        {
            Id = id;
            TemplateId = templateId;
        }

        public System.Guid TemplateId { get; set; }
        public List<DataOutputDto> Data { get; set; } = new List<DataOutputDto>();
        public List<RoleOutputDto> Roles { get; set; } = new List<RoleOutputDto> ();
        public List<StepsDataDto> Steps { get; set; } = new List<StepsDataDto>();
        public List<DomainOutputDto> Domains { get; set; } = new List<DomainOutputDto>();
        /// <summary>
        /// Parents are kept as bare Guid identifiers rather than output DTOs.
        /// </summary>
        public List<Guid> Parents { get; set; } = new List<Guid>();
        public System.Guid Id { get; set; }
    }
}
