/*
 * Designer endpoints for form templates and package data. Each action builds a fresh
 * business-action object from the controller's ActionId and hands the request to it. The Session
 * and PackageValidation attributes run their checks before the body. Most edit endpoints require
 * the package to be checked out. The validation endpoint skips that filter check and delegates the
 * checkout test to PackageAction. Two endpoints report the server's local time zone id.
 */
using System;
using Fennorix.BackEnd.BusinessActions.Forms;
using Fennorix.BackEnd.BusinessActions.Messages.Forms;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Input;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Output;
using Fennorix.BusinessLayer.Messages.Forms.ListClasses;
using Fennorix.Backend.API.Filters;
using Fennorix.Common;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Templates;
using Newtonsoft.Json;

namespace Fennorix.Backend.API.Controllers
{
	public class FormsController : BaseController
    {
        /// <summary>
        /// Read operation with no checkout needed, validated as a SegmentStep request. Returns
        /// whatever FormAction produces for the version id.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Read, CheckOutStatusRequired.No, PackageRequestType.SegmentStep, logLevel: 0)]
        public TemplateVersionOutputDto GetTemplateVersionInfo(Guid versionId)
        {
            var formAction = new FormAction(ActionId);

            return formAction.GetTemplateVersionInfo(versionId);
        }

        /// <summary>
        /// The request updates temporary step scopes through UpdateTempStepsScope, despite the
        /// endpoint naming data and roles.
        /// </summary>
        [System.Web.Http.HttpPut]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void UpdateTempStepsDataAndRolesScope(StepsScopesInputDto updateStepsScopesRequest)
        {
            var formAction = new FormAction(ActionId);

            formAction.UpdateTempStepsScope(updateStepsScopesRequest);
        }

        /// <summary>
        /// The attribute declares an Edit operation but with CheckOutStatusRequired.No, so the
        /// filter does not reject a package that is not checked out. PackageAction then performs
        /// the checkout and editability test itself. The response carries no value, so callers
        /// learn only whether the request succeeded.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.No, logLevel: 0)]
        public void ValidatePackageIsCheckedOutAndEditable(Guid packageId)
        {
            var packageAction = new PackageAction(ActionId);
            packageAction.ValidatePackageIsCheckedOutAndEditable(packageId);
        }

        /// <summary>
        /// Requires Edit permission and a checked-out package before FormAction creates the data
        /// item.
        /// </summary>
        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void CreateTemplateData(DataInputDto createDataRequest)
        {
            var formAction = new FormAction(ActionId);

            formAction.CreateTemplateData(createDataRequest);
        }

        /// <summary>
        /// Same preconditions as data creation. FormAction creates the template domain.
        /// </summary>
        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void CreateTemplateDomain(DomainInputDto createTemplateDomain)
        {
            var formAction = new FormAction(ActionId);

            formAction.CreateTemplateDomain(createTemplateDomain);
        }

        /// <summary>
        /// Same preconditions. FormAction creates the template role.
        /// </summary>
        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void CreateTemplateRole(RoleInputDto createRoleRequest)
        {
            var formAction = new FormAction(ActionId);

            formAction.CreateTemplateRole(createRoleRequest);
        }



        /// <summary>
        /// Updates use POST here, while scope updates and renaming use PUT.
        /// </summary>
        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void UpdatePackageData(DataInputDto updateDataRequest)
        {
            var formAction = new FormAction(ActionId);

            formAction.UpdatePackageData(updateDataRequest);
        }

        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void UpdatePackageRole(RoleInputDto updateRoleRequest)
        {
            // Despite the variable name, this is a FormAction, as in the other endpoints.
            var roleAction = new FormAction(ActionId);

            roleAction.UpdatePackageRole(updateRoleRequest);
        }

        [System.Web.Http.HttpPost]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void UpdatePackageDomain(DomainInputDto updateDomainRequest)
        {
            // The variable holds a FormAction, which performs the domain update.
            var domainAction = new FormAction(ActionId);

            domainAction.UpdatePackageDomain(updateDomainRequest);
        }

        /// <summary>
        /// PUT with Edit permission and checkout required. FormAction applies the new name.
        /// </summary>
        [System.Web.Http.HttpPut]
        [Session(ToolOperation.Designer)]
        [PackageValidation(PackageOperation.Edit, CheckOutStatusRequired.Yes, logLevel: 0)]
        public void RenameForm(RenameFormInputDto renameFormRequest)
        {
            var formAction = new FormAction(ActionId);

            formAction.RenameForm(renameFormRequest);
        }

        /// <summary>
        /// The session's user, as the task site shows it, in the server's time zone.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Session(ToolOperation.Designer)]
        public Fennorix.BusinessLayer.Security.CurrentUser GetCurrentUser()
        {
            // Only four fields are copied. UserName is filled from the login name, and TimeZone is
            // the host's local zone id, not a per-user setting.
            var user = new Fennorix.BackEnd.BusinessActions.Organization.UserAction(ActionId).GetCurrentUser(new Qframework.BackEnd.Messages.VoidRequest());
            return new Fennorix.BusinessLayer.Security.CurrentUser { UserId = user.UserId, UserName = user.LoginName, Email = user.Email, TimeZone = TimeZoneInfo.Local.Id };
        }

        /// <summary>
        /// The guest counterpart has a session attribute with GuestUserPolicy.Deny and no package
        /// check. It returns the same host zone id as GetCurrentUser.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public string GetGuestTimeZone()
        {
            return TimeZoneInfo.Local.Id;
        }



    }
}
