/*
 * Serializable package operation carrying the Guids of template roles to delete, held in a list
 * that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles
{
    [Serializable]
    public class DeleteTemplateRolesOperationMessage : PackageOperationMessage
    {
        private List<Guid> templateRoleIds = new List<Guid>();
        public DeleteTemplateRolesOperationMessage() { }
        /// <summary>
        /// Keeps the caller's list by reference, so passing null leaves TemplateRoleIds null.
        /// </summary>
        public DeleteTemplateRolesOperationMessage(List<Guid> templateRoleIds)
        {
            this.TemplateRoleIds = templateRoleIds;
        }

        public List<Guid> TemplateRoleIds { get => templateRoleIds; set => templateRoleIds = value; }
    }
}
