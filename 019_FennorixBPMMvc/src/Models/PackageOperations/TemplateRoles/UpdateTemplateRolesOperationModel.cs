/*
 * Holds template role models for an update operation. ToRequest converts each with
 * ToCreateUpdateRequest into an UpdateTemplateRolesOperationMessage, keeping list order and count.
 */
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles;
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateRoles
{
    public class UpdateTemplateRolesOperationModel : PackageOperationModel
    {
        private List<TemplateRoleModel> _TemplateRoles = new List<TemplateRoleModel>();

        public UpdateTemplateRolesOperationModel() : base() { }
        
        public List<TemplateRoleModel> TemplateRoles
        {
            get { return this._TemplateRoles; }
            set { this._TemplateRoles = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // If the setter stored null, this call throws. An empty list yields a message with no
            // role requests.
            return new UpdateTemplateRolesOperationMessage(this.TemplateRoles.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
