/*
 * Serves lookups of what refers to a member within a node. Two GET actions render the shared
 * ManageReferences partial view, one with a general member view model and one with a user view
 * model. The other GET actions return JSON: each passes the node and member ids to the
 * ReferencesActions object from the base controller, awaits the list, and wraps it with
 * ControllersHelper.SerializeOkJson into a ContentResult. Three actions merge several queries into
 * one list, starting some queries before awaiting so they overlap, and append results in a fixed
 * order.
 */
namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;

    using Fennorix.GARVAVIK.Mvc.Site.BusinessLayer.Actions.References;
    using Fennorix.GARVAVIK.Mvc.Site.Handlers;
    using Fennorix.GARVAVIK.Mvc.Site.ViewModels;

    using Qframework.Web.Mvc;

    #endregion

    /// <summary>
    /// All JSON actions take the same nodeId and memberId pair, so a client can call any of them
    /// for one member and get back a list in the same response shape.
    /// </summary>
    public class ReferencesController : GARVAVIKController
    {
        #region Methods

        /// <summary>
        /// Request validation is switched off, so memberName, which is copied into the view model,
        /// may contain characters such as angle brackets without the request being rejected.
        /// </summary>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpGet]
        public ActionResult ShowReferences(Guid nodeId, Guid memberId, string memberName)
        {
            // The model only holds the three query values as given; no lookup happens in this
            // action.
            var model = new ReferencesViewModel(nodeId, memberId, memberName);

            // The absolute view path lets the same shared partial render for both kinds of member.
            return this.PartialView("~/Views/Shared/Actions/ManageReferences.cshtml", model);
        }

        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpGet]
        public ActionResult ShowUserReferences(Guid nodeId, Guid memberId, string memberName)
        {
            // Differs from ShowReferences only in the model type handed to the same partial view.
            var model = new UserReferencesViewModel(nodeId, memberId, memberName);

            return this.PartialView("~/Views/Shared/Actions/ManageReferences.cshtml", model);
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetGroupsWithMember(Guid nodeId, Guid memberId)
        {
            // The returned list goes straight to the serializer with no filtering, sorting or
            // paging in the controller.
            var references = await this.ReferencesActions.GetGroupsWithMember(nodeId, memberId);

            // Returning Content with a pre-serialized string, rather than a JsonResult, leaves the
            // JSON format to ControllersHelper; the controller instance is passed in along with
            // the data.
            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetManagedByMember(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetManagedByMember(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetPermissionsByMember(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetPermissionsByMember(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetTemplateRolesWithMember(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetTemplateRolesWithMember(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowRolesWithMember(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetFlowRolesWithMember(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetSubstitutedByUser(Guid nodeId, Guid memberId)
        {
            // Like the other single-query actions, this awaits one ReferencesActions call and
            // serializes its result unchanged.
            var references = await this.ReferencesActions.GetSubstitutedByUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetPackageLinksOwnedByUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetPackageLinksOwnedByUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetNodeLogEntriesWithUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetNodeLogEntriesWithUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetPackageLogEntriesWithUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetPackageLogEntriesWithUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowLogEntriesWithUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetFlowLogEntriesWithUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowStagesToUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetFlowStagesToUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowStepActionsToUser(Guid nodeId, Guid memberId)
        {
            var references = await this.ReferencesActions.GetFlowStepActionsToUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowsByUser(Guid nodeId, Guid memberId)
        {
            // Both queries are started before either is awaited, so they run at the same time.
            // Awaiting in this order keeps started flows first and ended flows after them,
            // whichever finishes first.
            var startedTask = this.ReferencesActions.GetFlowsStartedByUser(nodeId, memberId);
            var endedTask = this.ReferencesActions.GetFlowsEndedByUser(nodeId, memberId);

            var references = await startedTask;
            var lstEnded = await endedTask;
            // AddRange changes the list returned for started flows, so that query must return a
            // List. No de-duplication is done, so an entry returned by both queries appears once
            // for each.
            references.AddRange(lstEnded);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetPackagesByUser(Guid nodeId, Guid memberId)
        {
            // Owned packages are awaited before the other three queries start, so this call runs
            // alone and its list becomes the container the others are appended to.
            var references = await this.ReferencesActions.GetPackagesOwnedByUser(nodeId, memberId);
            // These three run at the same time and are appended in created, modified, checked-out
            // order. Example: owned 2, created 1, modified 3, checked out 0 gives a 6-item list
            // with owned entries at indexes 0 and 1 and the created entry at index 2.
            var createdTask = this.ReferencesActions.GetPackagesCreatedByUser(nodeId, memberId);
            var modifiedTask = this.ReferencesActions.GetPackagesModifiedByUser(nodeId, memberId);
            var checkedTask = this.ReferencesActions.GetPackagesCheckedOutByUser(nodeId, memberId);

            var lstCreated = await createdTask;
            references.AddRange(lstCreated);
            var lstModified = await modifiedTask;
            references.AddRange(lstModified);
            var lstChecked = await checkedTask;
            references.AddRange(lstChecked);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetFlowStepsToUser(Guid nodeId, Guid memberId)
        {
            // Steps are looked up separately from the stages and step actions above, each through
            // its own query.
            var references = await this.ReferencesActions.GetFlowStepsToUser(nodeId, memberId);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetAttachmentsByUser(Guid nodeId, Guid memberId)
        {
            // This follows the same pattern as GetPackagesByUser. Created attachments are fetched
            // alone first; the modified and checked-out queries then run at the same time and are
            // appended in that order, keeping duplicates.
            var references = await this.ReferencesActions.GetAttachmentsCreatedByUser(nodeId, memberId);
            var modifiedTask = this.ReferencesActions.GetAttachmentsModifiedByUser(nodeId, memberId);
            var checkedTask = this.ReferencesActions.GetAttachmentsCheckedOutByUser(nodeId, memberId);

            var lstModified = await modifiedTask;
            references.AddRange(lstModified);
            var lstChecked = await checkedTask;
            references.AddRange(lstChecked);

            return this.Content(ControllersHelper.SerializeOkJson(this, references));
        }
        #endregion
    }
}
