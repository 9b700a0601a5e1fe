/*
 * Handles template views, tray views and view custom actions by delegating to a TemplateViewAction
 * created from the gateway's ActionId on every call. Most methods forward the request whole.
 * Others narrow it to Item, ViewId or ListId. The deletes call the action and then return a new
 * VoidResponse. The tray-view update returns nothing at all.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;
using System;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class TemplateViewActionGateway : BaseGateway
	{
		/// <summary>
		/// A fresh action per read, so no instance is shared across gateway calls.
		/// </summary>
		TemplateViewAction TemplateViewAction
		{
			get
			{
                return new TemplateViewAction(ActionId);
			}
		}

		public List<ViewCustomActionMessage> GetTemplateViewCustomActions(GenericItemRequest<ViewType> req)
		{
			// Only the ViewType in Item is passed on.
			return TemplateViewAction.GetTemplateViewCustomActionsByViewType(req.Item);
		}

		/// <summary>
		/// The only method here returning void, so the caller gets no result object.
		/// </summary>
		public void UpdateTemplateTrayViews(UpdateTemplateTrayViewRequest req)
		{
            TemplateViewAction.UpdateTemplateTrayViews(req);
		}

		public TemplateTrayViewResponse GetTemplateTrayViews(TemplateTrayViewRequest req)
		{
            return TemplateViewAction.GetTemplateTrayViews(req);
		}

		public List<TemplateViewMessage> GetTemplateTrayViewsRestrictedByPermission(TemplateTrayViewRequest req)
		{
			return TemplateViewAction.GetTemplateTrayViewsRestrictedByPermission(req);
		}

		public List<TemplateViewMessage> GetMyTemplateViews(TemplateViewRequestResponse req)
		{
			return TemplateViewAction.GetMyTemplateViews(req);
		}

		public TemplateViewRequestResponse UpdateMyTemplateView(TemplateViewMessage req)
		{
			return TemplateViewAction.UpdateMyTemplateView(req);
		}

		public VoidResponse DeleteMyTemplateView(GenericItemRequest<Guid> req)
		{
            // Deletes by the Item Guid; a new VoidResponse follows only if this call returns
            // normally.
            TemplateViewAction.DeleteMyTemplateViewById(req.Item);
			return new VoidResponse();
		}

		public TemplateViewMessage GetMyTemplateView(GenericItemRequest<Guid> req)
		{
			return TemplateViewAction.GetMyTemplateViewById(req.Item);
		}

		public TemplateViewRequestResponse UpdateTemplateView(TemplateViewMessage req)
		{
			return TemplateViewAction.UpdateTemplateView(req);
		}

		public VoidResponse DeleteTemplateView(SimpleTemplateViewRequest req)
		{
            // Deletes by ViewId only, then reports completion with a new empty response.
            TemplateViewAction.DeleteTemplateViewById(req.ViewId);
			return new VoidResponse();
		}

		public bool ExistsTemplateView(TemplateViewRequestResponse req)
		{
			// The existence check uses the request's ListId as the id.
			return TemplateViewAction.ExistsTemplateViewById(req.ListId);
		}

		public List<TemplateViewMessage> GetTemplateViews(TemplateViewRequestResponse req)
		{
			return TemplateViewAction.GetTemplateViews(req);
		}

		public List<TemplateViewMessage> GetTemplateViewsRestrictedByPermissions(TemplateViewRequestResponse req)
		{
            return TemplateViewAction.GetTemplateViewsRestrictedByPermissions(req);
		}

		public TemplateViewMessage GetTemplateView(SimpleTemplateViewRequest req)
		{
			return TemplateViewAction.GetTemplateViewById(req.ViewId);
		}

		public TemplateViewMessage GetTemplateViewWithPermissions(SimpleTemplateViewRequest req)
		{
			return TemplateViewAction.GetTemplateViewWithPermissionsById(req.ViewId);
		}

		public VoidResponse ImportTemplateView(TemplateViewMessage req)
		{
			// Returns the action's own VoidResponse instead of constructing one.
			return TemplateViewAction.ImportTemplateView(req);
		}


    }
}
