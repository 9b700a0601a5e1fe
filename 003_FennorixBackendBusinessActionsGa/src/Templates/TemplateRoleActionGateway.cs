/*
 * Reads template roles through a TemplateRoleAction created from the gateway's ActionId on each
 * call. Some methods pass the whole request. Others pass only PackageId or RoleId, depending on
 * the action method called.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BackEnd.Messages;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class TemplateRoleActionGateway : BaseGateway
	{
		TemplateRoleAction TemplateRoleAction
		{
			get
			{
                return new TemplateRoleAction(ActionId);
			}
		}

        /// <summary>
        /// The VoidRequest is passed through unchanged.
        /// </summary>
        public TemplateRoleMessage GetTemplateSystemRoles(VoidRequest req)
        { 
            return TemplateRoleAction.GetTemplateSystemRoles(req);
        }

		public TemplateRoleMessage GetTemplateRoles(SimplePackageRequestResponse req)
		{
            // Uses only PackageId from the package request.
            return TemplateRoleAction.GetTemplateRolesByPackageId(req.PackageId);
		}

		public RoleMessage GetTemplateRole(TemplateRoleRequest req)
		{
			// Only RoleId is forwarded; the full and render-info variants below use the same
			// narrowing.
			return TemplateRoleAction.GetTemplateRoleById(req.RoleId);
		}

		public TemplateRoleMessage GetInheritedTemplateRoles(SimplePackageRequestResponse req)
		{
			// Passes the whole request, whereas the Full variant below passes just PackageId.
			return TemplateRoleAction.GetInheritedTemplateRoles(req);
		}

		public TemplateRoleMessage GetInheritedTemplateRolesFull(SimplePackageRequestResponse req)
		{
			return TemplateRoleAction.GetInheritedTemplateRolesFullByPackageId(req.PackageId);
		}

		public RoleMessage GetTemplateRoleFull(TemplateRoleRequest req)
		{
			return TemplateRoleAction.GetTemplateRoleFullById(req.RoleId);
		}

		public TemplateRoleRenderInfoMessage GetTemplateRoleRenderInfo(TemplateRoleRequest req)
		{
			return TemplateRoleAction.GetTemplateRoleRenderInfoById(req.RoleId);
		}

    }
}
