/*
 * Serves JSON for the BPM site's client controls: a package tree, a calendar list, a
 * script-compile endpoint and search-as-you-type selectors for roles, users and security members.
 * Each action fetches data through the controller's action helpers, shapes it into view models and
 * returns a serialized string with the JSON media type rather than a JsonResult. The selectors
 * share one pattern: sort by name, keep the first ten and map each entry to a value/text pair.
 * RunCode is the only POST action, and it passes up to two installation-type gates before
 * compiling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using Microsoft.Owin;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models.Item;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.MsLogicalTree;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.SolutionTree;
using Fennorix.BPM.Mvc.Site.Wizards;
using Fennorix.BusinessLayer.Messages.Base;
using Fennorix.BusinessLayer.Messages.DataModels;
using Fennorix.BusinessLayer.Messages.DataSourceDesign;
using Fennorix.BusinessLayer.Messages.DataSources;
using Fennorix.BusinessLayer.Messages.DomainModels;
using Fennorix.BusinessLayer.Messages.ReportServices;
using Fennorix.BusinessLayer.Messages.Solution;
using Fennorix.BusinessLayer.Messages.SolutionTree;
using Fennorix.BusinessLayer.Messages.TemplateParameters;
using Fennorix.Common;
using Fennorix.DataSource.Configuration.Models;
using Fennorix.Domain.Design;
using Fennorix.Mvc.MsLogicalTree.SolutionTree;
using Fennorix.Mvc.MsLogicalTree.SolutionTree.SolutionTreeItem;
using Fennorix.Shared.Mvc.Site;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Messages.ExecuteAction;
using Qframework.Security.Models;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Site;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    using Qframework.Web.Mvc.Models;
    using System.Data;
    using System.Web;
    using Services;
    using TimeZoneConverter;

    public class QControlsController : BPMController
    {
        #region Actions

        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetPackageTree(Guid parentId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token returned here replaces the parameter, so the package lookup below is
            // handed the token from LinkCancellationAndDisconnectedToken, not the caller's
            // original one.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            
            var packageTree = await PackageActions.GetPackageTree(parentId, cancellationToken);

            var result = ControllersHelper.SerializeWithoutCamel(this, packageTree);
            return Content(result, JsonMediaTypeName);
        }

        [HttpGet]
        [JsonErrorHandler(false)]
        public ContentResult GetCalendars()
        {
            var calendars = BackendActions.GetCalendars();

            var result = ControllersHelper.SerializeWithoutCamel(this, calendars);
            return Content(result, JsonMediaTypeName);
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this action, so posted
        /// source code containing angle brackets or other markup-like text reaches the method
        /// instead of being rejected.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public ContentResult RunCode(string runCodeModel)
        {
            // The parameter's name, not its value, is handed to the deserializer together with the
            // controller; dates inside the model are parsed as DateTime.
            var codeExecutionModel = 
                ControllersHelper.Deserialize<RunCodeViewModel>(this, nameof(runCodeModel), TypeNameHandling.Auto, DateParseHandling.DateTime);

            var selectableItems = codeExecutionModel.SelectableItems;
            // On on-premises installations a positive dangerous-code check short-circuits: nothing
            // is compiled, and the client still gets an OK envelope whose payload carries Success
            // false and the analyzer's message as the only error.
            if (InstallationManager.Instance.GetInstallationType() == InstallationType.On_Premises
                && CodeAnalysisHelper.CheckPotentiallyDangerousCode(codeExecutionModel.SourceCode))
            {
                return Content(ControllersHelper.SerializeOkJson(this, 
                    CreateErrorCodeEditorViewModel(codeExecutionModel.SourceCode), string.Empty), JsonMediaTypeName);
            }

            var success = false;
            // Evaluation scripts skip the test-availability gate below; only regular scripts are
            // refused test runs.
            if (codeExecutionModel.IsEvaluationScript)
            {
                success = CodeExecutionerHelper.CompileEvaluationScript(codeExecutionModel.IsTest, codeExecutionModel.SourceCode,
                    codeExecutionModel.Language, selectableItems.DataModels, selectableItems.RoleModels,
                    selectableItems.TemplateParameterModels, selectableItems.DomainModels, selectableItems.ParameterModels);
            }
            else
            {
                // A test run of a regular script is allowed only on Managed installations; any
                // other installation type with IsTest set throws FunctionalException, so an
                // on-premises test request that passed the check above still fails here.
                if (InstallationManager.Instance.GetInstallationType() != InstallationType.Managed
                    && codeExecutionModel.IsTest)
                {
                    throw new FunctionalException(Properties.Resources.ExecutionUnavailable);
                }

                success = CodeExecutionerHelper.CompileScript(codeExecutionModel.IsTest, codeExecutionModel.SourceCode,
                    codeExecutionModel.Language, selectableItems.DataModels, selectableItems.RoleModels,
                    selectableItems.TemplateParameterModels, selectableItems.DomainModels, 
                    selectableItems.ParameterModels);
            }

            // The compile call yields only the success flag; the error list and output come from
            // CodeExecutionerHelper's own getters, read after that call within the same request.
            var codeEditorViewModel = new CodeEditorViewModel
            {
                Success = success,
                ErrorList = CodeExecutionerHelper.GetErrorList(),
                Output = CodeExecutionerHelper.GetOutputMessage() 
            };

            return Content(ControllersHelper.SerializeOkJson(this, codeEditorViewModel, string.Empty), JsonMediaTypeName);
        }

        [HttpGet]
        public async Task<ContentResult> GetSecurityRoles(string search)
        {
            var securityRoles = await BackendActions.GetSecurityRoles(search);

            // Sorting happens before Take, so the ten returned are the first matches by Name, not
            // the first ten the backend returned; fewer matches yield a shorter list and none an
            // empty one.
            var selectableItems = securityRoles
                .OrderBy(x => x.Name)
                .Take(10)
                .Select(e => new JsonValueTextViewModel
                {
                    Value = e.Id.ToString(),
                    Text = SecurityMemberViewHelper.GetMemberDescriptionBySimpleRole(e)
                })
                .ToList();
            
            return Content(ControllersHelper.SerializeWithoutCamel(this, selectableItems), JsonMediaTypeName);
        }

        [HttpGet]
        public async Task<ContentResult> GetUserToMemberSelector(string search)
        {
            var users = await BackendActions.GetUsers(search);

            // Same ten-item, name-ordered shape as the role search, with the text built from the
            // user record.
            var selectableItems = users
                .OrderBy(x => x.Name)
                .Take(10)
                .Select(e => new JsonValueTextViewModel
                {
                    Value = e.Id.ToString(),
                    Text = SecurityMemberViewHelper.GetMemberDescriptionBySimpleUser(e)
                })
                .ToList();
            
            return Content(ControllersHelper.SerializeWithoutCamel(this, selectableItems), JsonMediaTypeName);
        }

        [HttpGet]
        public async Task<ContentResult> GetSecurityMembers(bool isMultivalued, string search)
        {
            var securityMembers = await DataSourceActions.GetSecurityMembers(search, isMultivalued);

            // The value packs id and member type as "id/type", so a member with Id g and type T
            // becomes "g/T" and both reach the client in one string.
            var selectableItems = securityMembers
                .OrderBy(x => x.Name)
                .Take(10)
                .Select(e => new JsonValueTextViewModel
                {
                    Value = string.Format("{0}/{1}", e.Id, e.SecurityMemberType),
                    Text = SecurityMemberViewHelper.GetMemberDescriptionBySimpleMember(e, false)
                })
                .ToList();
            
            return Content(ControllersHelper.SerializeWithoutCamel(this, selectableItems), JsonMediaTypeName);
        }

        [HttpGet]
        public async Task<ContentResult> GetRoleMembersSelector(bool isMultivalued, string search)
        {
            // Security members and template system roles are merged into one list before the
            // ten-item cut, so matching template roles compete with members for the same ten
            // slots.
            var securityMembers = await DataSourceActions.GetSecurityMembers(search, isMultivalued);
            var templateRoleMembers = new List<TemplateRoleMemberModel>();
            foreach (var e in securityMembers)
            {
                // The member type is converted by enum name, so each SecurityMemberType value
                // needs a TemplateRoleMemberType member with the same name; Enum.Parse throws
                // ArgumentException otherwise.
                var templateRoleMember = new TemplateRoleMemberModel(e.Id,
                    (TemplateRoleMemberType) Enum.Parse(typeof (TemplateRoleMemberType), e.SecurityMemberType.ToString()),
                    e.Name, e.Description);
                templateRoleMembers.Add(templateRoleMember);
            }

            var templateRoles = await BackendActions.GetTemplateSystemRoles();
            // Template roles are filtered here with BPMPropertiesHelper.ContainsRole against the
            // search text, whereas for members the search text was passed to the data source call.
            foreach (var role in
                templateRoles.Where(e => BPMPropertiesHelper.ContainsRole(e.Name, search)))
            {
                var valueTextViewModel = new TemplateRoleMemberModel(role.Id, TemplateRoleMemberType.TemplateRole,
                    role.Name, role.Description);
                templateRoleMembers.Add(valueTextViewModel);
            }

            var selectableItems = templateRoleMembers
                .OrderBy(x => x.Name)
                .Take(10)
                .Select(e => new JsonValueTextViewModel
                {
                    Value = string.Format("{0}/{1}", e.Id, e.MemberType),
                    Text = BPMPropertiesHelper.GetMemberDescriptionByTemplateRoleMember(e, true)
                })
                .ToList();
            
            return Content(ControllersHelper.SerializeWithoutCamel(this, selectableItems), JsonMediaTypeName);
        }

        #endregion

        #region Private methods

        private string SecurityRoleIconForControl(SecurityRoleType securityRoleType)
        {
            // Dynamic organizational roles get a fixed icon resolved to an application URL through
            // Url.Content; every other role type is mapped by enum name onto SecurityMemberType
            // and its image URL comes from BPMPropertiesHelper.
            if (securityRoleType == SecurityRoleType.DynamicOrganizationalRole)
            {
                return Url.Content(ImagesPath.MembersSecurityRoleIconColor);
            }

            return BPMPropertiesHelper.GetImageUrl(
                GlobalizationHelper.ParseEnum<SecurityMemberType>(securityRoleType.ToString()));
        }

        private CodeEditorViewModel CreateErrorCodeEditorViewModel(string sourceCode)
        {
            // Builds the failure response for code the analyzer flagged: one error carrying the
            // analyzer's message with zero numeric arguments, Success false, and Output left
            // unset, unlike the compile path, which fills Output.
            var errorMessage = CodeAnalysisHelper.GetErrorMessage(sourceCode);
            var errorList = new List<CodeExecutionerHelper.CodeEditorError>();
            errorList.Add(new CodeExecutionerHelper.CodeEditorError(errorMessage, 0, 0, false));

            return new CodeEditorViewModel
            {
                Success = false,
                ErrorList = errorList
            };
        }
        #endregion
    }
}
