using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.SessionManagement;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.BPM.Mvc.Site.Handlers
{
    /// <summary>
    /// Fournit un attribut pour les actions de type contrôleur et qui vérifie l'accès d'accès à l'utilisateur authentifé.
    /// L'attribut permet de sécuriser l'action en utilisant le rôle ToolOperation de l'utilisateur authentifié, 
    /// Pour tous les types d'utilisateur (DataSource, LocalDataSource, Local...)
    /// L'attribut est déjà implémenté pour les utilisateurs internes Fennorix (BusinessLayer.User).
    /// </summary>
    public class ToolOperationAuthorizeAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// Holds exactly one operation, set by the only constructor; every entry must be granted.
        /// </summary>
        Common.ToolOperation[] _toolOperations = null;
        public ToolOperationAuthorizeAttribute(Common.ToolOperation toolOperation)
        {
            _toolOperations = new Common.ToolOperation[] { toolOperation };
        }

        /// <summary>
        /// Replaces the base check entirely, so Users and Roles set on the attribute are not
        /// evaluated.
        /// </summary>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            bool authorizeUser = true;
            foreach (Common.ToolOperation toolOperation in _toolOperations)
            {
                // One missing operation in the current session is enough to refuse access.
                if (SessionManagerHelper.GetSessionManager<BPMSessionManager>().ContainsToolOperation(toolOperation) == false)
                {
                    //Utilisateur non autorisé
                    authorizeUser = false;
                }
            }

            if (!authorizeUser)
            {
                HandleUnauthorizedRequest(filterContext);
            }
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            // Anonymous users get the base result, an HTTP 401, rather than the Unauthorized page.
            if (filterContext.HttpContext.User.Identity.IsAuthenticated == false)
            {
                //L'utilisateur n'a pas été reconnu comme authentifié.
                base.HandleUnauthorizedRequest(filterContext);
                return;
            }

            //Autre cas, l'action demandée ne peut être exécutée car l'utilisateur n'a pas les autorisations nécessaires.
            //On retourne une page de type 'Unauthorized'.
            List<string> roleNeeded = new List<string>();
            foreach (Common.ToolOperation toolOperation in this._toolOperations)
            {
                roleNeeded.Add(GlobalizationHelper.GetFriendlyName(toolOperation, Common.Properties.Resources.ResourceManager));
            }
            // Lists every required operation, not only the missing ones; two friendly names give
            // "A, B".
            string errorMessage = string.Join(", ", roleNeeded);
            filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Unauthorized", Message = errorMessage }));
        }
    }
}
