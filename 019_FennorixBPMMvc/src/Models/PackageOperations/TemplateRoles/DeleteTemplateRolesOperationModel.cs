/*
 * Holds the ids of the template roles to delete. ToRequest passes the list straight into a
 * DeleteTemplateRolesOperationMessage.
 */
using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateRoles
{
    public class DeleteTemplateRolesOperationModel : PackageOperationModel
    {
        /// <summary>
        /// Starts empty so a freshly built model has a list. The setter can still replace it with
        /// null, which then goes to the message.
        /// </summary>
        private List<Guid> _TemplateRoleIds = new List<Guid>();

        public DeleteTemplateRolesOperationModel() : base() {}

        public List<Guid> TemplateRoleIds
        {
            get { return this._TemplateRoleIds; }
            set { this._TemplateRoleIds = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            return new DeleteTemplateRolesOperationMessage(this.TemplateRoleIds);
        }
    }
}
