/*
 * Serves three GET endpoints that look up security roles, security members or roles matching a
 * search string and return them as JSON lists of value/text pairs. Each one awaits its lookup,
 * sorts the results by name, keeps the first _loadTake items and maps each to a
 * JsonValueTextViewModel. The list is then serialized with ControllersHelper.SerializeWithoutCamel
 * and returned as application/json content.
 */
using Fennorix.GARVAVIK.Mvc.Site.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Site.Helpers;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    public class QControlsController : GARVAVIKController
    {
        #region Ctor
        public QControlsController() { }
        #endregion

        #region Fields
        /// <summary>
        /// Caps the size of each endpoint's result list; it is applied after sorting by name, so a
        /// search matching 25 items returns the 10 alphabetically first.
        /// </summary>
        private readonly int _loadTake = 10;
        #endregion

        [HttpGet]
        public async Task<ContentResult> GetSecurityRoles(string search)
        {
            var securityRoles = await SecurityActions.GetSecurityRoles(search);
            var securityRoleAjaxData = securityRoles.OrderBy(e => e.Name).Take(_loadTake).Select(e =>
                new JsonValueTextViewModel
                {
                    Value = e.Id.ToString(),
                    Text = ViewModelHelper.GetShortDescriptionText(e)
                }).ToList();

            return Content(ControllersHelper.SerializeWithoutCamel(this, securityRoleAjaxData), "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetSecurityMembers(bool isMultivalued, string search)
        {
            // isMultivalued is only passed through to the lookup; nothing else here uses it.
            var securityMembers = await DataSourceActions.GetSecurityMembers(search, isMultivalued);
            // Value joins the id and the member type with a colon, so id 5 with type Group becomes
            // "5:Group".
            var securityMembersAjaxData = securityMembers.OrderBy(e => e.Name).Take(_loadTake).Select(e => new JsonValueTextViewModel
            {
                Value = $"{e.Id}:{e.SecurityMemberType}",
                Text = ViewModelHelper.GetShortDescriptionText(e, true)
            }).ToList();

            return Content(ControllersHelper.SerializeWithoutCamel(this, securityMembersAjaxData), "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetRoles(string search)
        {
            var securityRoles = await SecurityActions.GetRoles(search);
            var securityRoleAjaxData = securityRoles.OrderBy(e => e.Name).Take(_loadTake).Select(e =>
                new JsonValueTextViewModel
                {
                    Value = e.Id.ToString(),
                    Text = ViewModelHelper.GetShortDescriptionText(e)
                }).ToList();

            return Content(ControllersHelper.SerializeWithoutCamel(this, securityRoleAjaxData), "application/json");
        }
    }
}
