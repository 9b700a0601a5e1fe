/*
 * Routes custom dashboard operations to CustomDashboardAction, with one short method for each
 * operation. Most operations come as a My-prefixed form and a general form, and each calls the
 * action method of the same name. A request is either passed whole or reduced to an identifier,
 * taken from the generic request's Item or from CustomDashboardId. Results are returned unchanged,
 * except that deletes build their own response.
 */
using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class CustomDashboardActionGateway : BaseGateway
    {
        /// <summary>
        /// Builds a new CustomDashboardAction on every read, so each call below works with a fresh
        /// instance bound to the current ActionId. Nothing is cached between calls.
        /// </summary>
        CustomDashboardAction CustomDashboardAction { get { return new CustomDashboardAction(ActionId); } }

        public List<CustomDashboardMessage> GetMyCustomDashboards(CustomDashboardRequest req)
        {
            return CustomDashboardAction.GetMyCustomDashboards(req);
        }

        public VoidResponse UpdateMyCustomDashboard(CustomDashboardMessage req)
        {
            return CustomDashboardAction.UpdateMyCustomDashboard(req);
        }

        public VoidResponse UpdateMyCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            return CustomDashboardAction.UpdateMyCustomDashboardItems(req);
        }

        /// <summary>
        /// Only the identifier reaches the action. The VoidResponse is created here after the
        /// delete call returns, so if the action throws, the exception propagates and no response
        /// is produced.
        /// </summary>
        public VoidResponse DeleteMyCustomDashboard(SimpleTemplateCustomDashboardRequest req)
        {
            CustomDashboardAction.DeleteMyCustomDashboardById(req.CustomDashboardId);
            return new VoidResponse();
        }

        /// <summary>
        /// The My-prefixed reads take the id from the generic request's Item, while the general
        /// reads below take it from CustomDashboardId.
        /// </summary>
        public CustomDashboardMessage GetMyCustomDashboard(GenericItemRequest<Guid> req)
        {
            return CustomDashboardAction.GetMyCustomDashboardById(req.Item);
        }

        public CustomDashboardWithItemsMessage GetMyCustomDashboardWithItems(GenericItemRequest<Guid> req)
        {
            return CustomDashboardAction.GetMyCustomDashboardWithItemsById(req.Item);
        }

        public VoidResponse UpdateCustomDashboard(CustomDashboardMessage req)
        {
            return CustomDashboardAction.UpdateCustomDashboard(req);
        }

        public VoidResponse UpdateCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            return CustomDashboardAction.UpdateCustomDashboardItems(req);
        }

        /// <summary>
        /// Has no My-prefixed counterpart and takes the same items message as
        /// UpdateCustomDashboardItems, forwarding it whole.
        /// </summary>
        public VoidResponse UpdateSystemDashboardItems(CustomDashboardWithItemsMessage req)
        {
            return CustomDashboardAction.UpdateSystemDashboardItems(req);
        }

        public List<CustomDashboardMessage> GetCustomDashboards(CustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboards(req);
        }

        /// <summary>
        /// Same pattern as DeleteMyCustomDashboard: the id goes to the action, and the empty
        /// response is built locally.
        /// </summary>
        public VoidResponse DeleteCustomDashboard(SimpleTemplateCustomDashboardRequest req)
        {
            CustomDashboardAction.DeleteCustomDashboardById(req.CustomDashboardId);
            return new VoidResponse();
        }

        /// <summary>
        /// Passes false as the second argument, while GetCustomDashboardWithPermissionsAndContent
        /// calls the same action method with true. That flag is the only difference between the two
        /// methods.
        /// </summary>
        public CustomDashboardMessage GetCustomDashboardWithPermissions(SimpleTemplateCustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardWithPermissions(req.CustomDashboardId, false);
        }

        public CustomDashboardMessage GetCustomDashboardWithPermissionsAndContent(SimpleTemplateCustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardWithPermissions(req.CustomDashboardId, true);
        }

        /// <summary>
        /// The imported dashboard message is passed whole, and the action's VoidResponse is
        /// returned as is.
        /// </summary>
        public VoidResponse ImportCustomDashboard(CustomDashboardMessage req)
        {
            return CustomDashboardAction.ImportCustomDashboard(req);
        }

        public List<CustomDashboardMessage> GetCustomDashboardsRestrictedByPermissions(CustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardsRestrictedByPermissions(req);
        }

        public CustomDashboardMessage GetCustomDashboard(SimpleTemplateCustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardById(req.CustomDashboardId);
        }

        public CustomDashboardWithItemsMessage GetCustomDashboardWithItems(SimpleTemplateCustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardWithItemsById(req.CustomDashboardId);
        }
    }
}
