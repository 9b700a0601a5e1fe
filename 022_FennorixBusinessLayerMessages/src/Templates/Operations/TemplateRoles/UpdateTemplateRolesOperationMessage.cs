/*
 * Serializable package operation carrying requests that update template roles, held in a list that
 * starts empty.
 */
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles
{
    [Serializable]
    public class UpdateTemplateRolesOperationMessage : PackageOperationMessage
    {
        private List<CreateUpdateTemplateRoleRequest> templateRoles = new List<CreateUpdateTemplateRoleRequest>();

        public UpdateTemplateRolesOperationMessage() { }
        /// <summary>
        /// Stores the given list by reference, so later changes by the caller show through, and a
        /// null argument replaces the empty default list.
        /// </summary>
        public UpdateTemplateRolesOperationMessage(List<CreateUpdateTemplateRoleRequest> templateRoles)
        {
            this.TemplateRoles = templateRoles;
        }

        public List<CreateUpdateTemplateRoleRequest> TemplateRoles { get => templateRoles; set => templateRoles = value; }
    }
}
