/*
 * Holds template role models for a create operation. ToRequest converts each with
 * ToCreateUpdateRequest, in order, into a CreateTemplateRolesOperationMessage.
 */
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateRoles
{
    public class CreateTemplateRolesOperationModel : PackageOperationModel
    {
        private List<TemplateRoleModel> _TemplateRoles = new List<TemplateRoleModel>();

        public CreateTemplateRolesOperationModel() : base() { }

        public List<TemplateRoleModel> TemplateRoles
        {
            get { return this._TemplateRoles; }
            set { this._TemplateRoles = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // ConvertAll keeps one request per role. A null TemplateRoles throws here, and an
            // empty list gives an empty message.
            return new CreateTemplateRolesOperationMessage(this.TemplateRoles.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
