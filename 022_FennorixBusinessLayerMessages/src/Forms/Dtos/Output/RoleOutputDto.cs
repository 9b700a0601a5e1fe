/*
 * Serializable output for a role: the base item fields, a description, and the multivalued and
 * template-or-version flags.
 */
using System;

using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Output
{
    [Serializable]
    public class RoleOutputDto : ItemBaseDto
    {
        public string Description { get; set; }
        public bool IsMultivalued { get; set; }
        public bool IsFromTemplateOrVersion { get; set; }
    }
}
