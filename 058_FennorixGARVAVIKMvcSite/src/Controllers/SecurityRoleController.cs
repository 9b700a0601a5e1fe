/*
 * Exposes security role management to the browser. Three bulk POST actions (disable, delete,
 * enable) and a save action return JSON, while two GET actions render partial views for the role
 * list and for one role's properties. All data work is delegated to SecurityRoleActions and
 * BackendActions on the base controller, and no state is kept between requests. Save validates the
 * posted model locally and calls the backend only when that check finds no errors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Models.References;
using Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
	public class SecurityRoleController : GARVAVIKController
	{
		[JsonErrorHandler(false)]
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		[HttpPost]
		[ValidateInput(false)]
		public async Task<ContentResult> Disable(List<SecurityRoleModel> items)
		{
			// The posted list goes to the backend as is, and whatever comes back is wrapped in an
			// ok JSON envelope with an empty message; Delete and Enable follow the same shape.
			return this.Content(this.SerializeOkJson(await base.SecurityRoleActions.Disable(items), string.Empty), "application/json");
		}
		[ValidateInput(false)]
		[JsonErrorHandler(false)]
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		[HttpPost]
		public async Task<ContentResult> Delete(List<SecurityRoleModel> items)
		{
			return this.Content(this.SerializeOkJson(await base.SecurityRoleActions.Delete(items), string.Empty), "application/json");
		}
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		[HttpPost]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> Enable(List<SecurityRoleModel> items)
		{
			return this.Content(this.SerializeOkJson(await base.SecurityRoleActions.Enable(items), string.Empty), "application/json");
		}
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		[HttpGet]
		public async Task<ActionResult> ShowSecurityRoles()
		{
			return base.PartialView("~/Views/SecurityRole/_SecurityRoleListContent.cshtml", new SecurityRoleListViewModel(await base.SecurityRoleActions.GetSecurityRoles()));
		}
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		[HttpGet]
		public async Task<ActionResult> ShowSecurityRoleProperties(Guid? securityRoleId)
		{
			List<SimpleSecurityMemberModel> members;
			List<PermissionReference> permissions;
			SecurityRoleModel securityRoleModel;
			// A missing id means a new role is being created, so nothing is fetched from the
			// backend.
			if (securityRoleId.HasValue)
			{
				// All three calls are started before the first await, so their work can overlap
				// instead of running one after another.
				Task<List<SimpleSecurityMemberModel>> membersTask = base.SecurityRoleActions.GetSecurityRoleMembers(securityRoleId.Value);
				Task<List<PermissionReference>> permissionsTask = base.BackendActions.GetPermissionsByRole(securityRoleId.Value);
				Task<SecurityRoleModel> securityRoleTask = base.SecurityRoleActions.GetSecurityRole(securityRoleId.Value);
				members = await membersTask;
				permissions = await permissionsTask;
				securityRoleModel = await securityRoleTask;
			}
			else
			{
				// A new role starts as Custom type with no members and no permissions, so the view
				// always gets non-null lists.
				members = new List<SimpleSecurityMemberModel>();
				permissions = new List<PermissionReference>();
				securityRoleModel = new SecurityRoleModel();
				securityRoleModel.MemberType = SecurityRoleType.Custom;
			}
			SecurityRoleViewModel securityRoleViewModel = new SecurityRoleViewModel(securityRoleModel, permissions, members);
			return this.PartialView("~/Views/SecurityRole/_SecurityRoleProperties.cshtml", securityRoleViewModel);
		}
		[HttpPost]
		[ValidateInput(false)]
		[JsonErrorHandler(false)]
		[ToolOperationAuthorize(ToolOperation.ReadOnly)]
		public async Task<ContentResult> Save(SecurityRoleModel securityRoleConfiguration)
		{
			ContentResult result;
			// A non-empty error list is returned as error JSON and the backend save is skipped.
			List<string> errors = this.ValidateConfiguration(securityRoleConfiguration);
			if (errors.Count > 0)
			{
				result = this.Content(this.SerializeErrorJson(string.Empty, (object)errors), "application/json");
			}
			else
			{
				SecurityRoleModel securityRoleModel = await base.SecurityRoleActions.Save(securityRoleConfiguration);
				result = this.Content(this.SerializeOkJson(securityRoleModel, string.Empty), "application/json");
			}
			return result;
		}
		private List<string> ValidateConfiguration(SecurityRoleModel securityRole)
		{
			// Yields at most one message: a null model gives InvalidConfiguration, and a null or
			// empty Name gives PropertyRequired. A Name of " " passes, because IsNullOrEmpty does
			// not treat whitespace as empty.
			List<string> errors = new List<string>();
			if (securityRole == null)
			{
				errors.Add(Qframework.Web.Mvc.Properties.Resources.InvalidConfiguration);
			}
			else if (string.IsNullOrEmpty(securityRole.Name))
			{
				errors.Add(string.Format(Qframework.Web.Mvc.Properties.Resources.PropertyRequired, Qframework.Web.Mvc.Properties.Resources.Name));
			}
			return errors;
		}
	}
}
