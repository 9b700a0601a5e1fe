/*
 * Serializable output for a data item: the base fields, a nested domain, a description, and the
 * multivalued and template-or-version flags.
 */
using System;

using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Output
{
    [Serializable]
    public class DataOutputDto : ItemBaseDto
    {
        public DomainOutputDto Domain { get; set; }
        public string Description { get; set; }

        public bool IsMultivalued { get; set; }
        public bool IsFromTemplateOrVersion { get; set; }
    }
}
