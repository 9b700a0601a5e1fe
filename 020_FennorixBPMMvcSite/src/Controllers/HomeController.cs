/*
 * Serves the authorized main page and its home tab for a BPM session. The constructor installs the
 * BPM session manager, and every action then reads from it, directly or through a lazily built
 * PackageActions. Index refreshes the user's security access before rendering the main view.
 * GetAllowedToolOperations returns the session's security descriptor as JSON. GetHomeTab returns a
 * home tab with a few template patterns and an AI assistant flag that is set only on cloud
 * installations.
 */
#region

using System.Linq;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.SignalR;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages.AIAssistant;
using Fennorix.BusinessLayer.Messages.Common;
using Fennorix.Common;
using Fennorix.Mvc.SessionManagement;
using Fennorix.Shared.Mvc.Site.Controllers;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.BPM.Mvc.SessionManagement;
using Qframework.Web.Mvc.Attributes;

#endregion

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    ///     Hlavny controller, ktory servuje hlavnu stranku s menu
    /// </summary>
    [Authorize]
    public class HomeController : FennorixAuthenticationBaseController<BPMSession>
    {
        private PackageActions m_packageActions;

        private readonly int m_numberOfHomePageTemplatePatterns = 4;

        public HomeController()
        {
            // Runs before any action, so SessionManager and PackageActions always have a session
            // manager to read.
            SessionManager = SessionManagerHelper.GetSessionManager<BPMSessionManager>();
        }

        /// <summary>
        ///     Packages actions.
        /// </summary>
        protected PackageActions PackageActions
        {
            // Built on first access and then reused for the rest of this controller instance.
            get { return m_packageActions ?? (m_packageActions = new PackageActions(SessionManager as BPMSessionManager)); }
        }

        #region Actions

        public override ActionResult Index()
        {
            // Stores the session's security descriptor against the current logon name before the
            // main view is shown.
            SecurityDescriptors.Instance.UpdateUserSecurityAccess(SessionManager.CurrentUserLogOnName,
                SessionManager.SessionInformation.SecurityDescriptor);

            return View("main");
        }

        /// <summary>
        ///     Gets allowed tool operations.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public ContentResult GetAllowedToolOperations()
        {
            var allowedToolOperations = SessionManager.SessionInformation.SecurityDescriptor;
            var content = this.SerializeOkJson(allowedToolOperations, string.Empty);

            return Content(content, ControllersHelper.MimeTypes.ApplicationJson);
        }

        /// <summary>
        ///     Gets home tab.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult GetHomeTab()
        {
            var allTemplates = PackageActions.GetSimpleTemplatePatterns();

            var orderedTemplatesByVisibilityOrder = allTemplates.OrderBy(p => p.VisibilityOrder).ToList();

            // Caps the home tab at four patterns, the lowest VisibilityOrder first.
            var visibleTemplates = orderedTemplatesByVisibilityOrder.Take(m_numberOfHomePageTemplatePatterns).ToList();

            // This holds only when fewer than four templates exist. For example, with three
            // templates the fallback keeps the same three but in their source order, not sorted.
            if (visibleTemplates.Count < m_numberOfHomePageTemplatePatterns)
            {
                visibleTemplates = allTemplates.Take(m_numberOfHomePageTemplatePatterns).ToList();
            }

            // Stays false on installations that are not cloud ones, whatever the package settings
            // are.
            var aiAssistantEnabled = false;

            // General information specific for cloud installation.
            if (InstallationManager.Instance.IsCloudInstallation())
            {
                aiAssistantEnabled = PackageActions.IsAIAssistantEnabled();
            }

            var viewModel = new HomeTabViewModel
            {
                TemplatePatternModels = visibleTemplates,
                AIAssistantEnabled = aiAssistantEnabled
            };

            return PartialView("HomeTabComponents/_HomeTab", viewModel);
        }

        /// <summary>
        ///     Where a panel refused for a missing package operation sends the user: the operations
        ///     it needs.
        /// </summary>
        [HttpGet]
        public ActionResult UnauthorizedRedirect(string operationName)
        {
            // Sets a 403 status but still renders a partial view, with the operation name as its
            // model.
            Response.StatusCode = 403;
            return PartialView("Unauthorized", operationName);
        }

        #endregion Actions
    }
}
