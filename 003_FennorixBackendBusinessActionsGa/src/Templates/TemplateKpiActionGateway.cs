/*
 * Exposes KPI reads, updates, deletes, existence checks and import by delegating to a
 * TemplateKpiAction. The action is created from the gateway's ActionId whenever a method runs.
 * Most methods forward the request object unchanged. Some pass on only an identifier: Item for the
 * "My" single-KPI get and delete, and KpiId for the other get, delete and exists calls. Each
 * delete calls the action first and only then returns a new VoidResponse. If the action throws, no
 * response is produced.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;
using System;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class TemplateKpiActionGateway : BaseGateway
	{
		/// <summary>
		/// A new action per read; nothing from one call's action carries over to the next.
		/// </summary>
		TemplateKpiAction TemplateKpiAction
		{
			get
			{
                return new TemplateKpiAction(ActionId);
			}
		}

		public List<TemplateKpiMessage> GetMyTemplateKpis(TemplateKpiRequestResponse req)
		{
			return TemplateKpiAction.GetMyTemplateKpis(req);
		}

		public TemplateKpiMessage GetMyTemplateKpi(GenericItemRequest<Guid> req)
		{
			// Only the Item Guid is passed; a null req throws NullReferenceException when Item is
			// read.
			return TemplateKpiAction.GetMyTemplateKpiById(req.Item);
		}

		public TemplateKpiRequestResponse UpdateMyTemplateKpi(TemplateKpiMessage req)
		{
            return TemplateKpiAction.UpdateMyTemplateKpi(req);
		}

		public VoidResponse DeleteMyTemplateKpi(GenericItemRequest<Guid> req)
		{
            // Deletes by Item only; the action's own return value, if any, is not used here.
            TemplateKpiAction.DeleteMyTemplateKpiById(req.Item);
			// Reached only if the delete call returned normally, so this empty response means the
			// call finished without an exception.
			return new VoidResponse();
		}

		/// <summary>
		/// The KpiRequest-based queries from here on all pass the whole request to the action
		/// method of the same name.
		/// </summary>
		public KpiResponse GetMyTemplateProductionVersionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyTemplateProductionVersionKpi(req);
		}

		public KpiResponse GetMyFlowKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyFlowKpi(req);
		}

		public KpiResponse GetMyFlowTaskKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyFlowTaskKpi(req);
		}

		public KpiResponse GetMyFlowNotificationKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyFlowNotificationKpi(req);
		}

		public KpiResponse GetMyCurrentFlowTaskKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyCurrentFlowTaskKpi(req);
		}

		public KpiResponse GetMyCurrentFlowActionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyCurrentFlowActionKpi(req);
		}

		public KpiResponse GetFlowKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowKpi(req);
		}

		public KpiResponse GetCurrentFlowTaskKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetCurrentFlowTaskKpi(req);
		}

		public KpiResponse GetFlowTaskKpi(KpiRequest req)
		{
            return TemplateKpiAction.GetFlowTaskKpi(req);
		}

		public KpiResponse GetCurrentFlowTaskToKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetCurrentFlowTaskToKpi(req);
		}

		public KpiResponse GetFlowTaskToKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowTaskToKpi(req);
		}

		public KpiResponse GetFlowNotificationKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowNotificationKpi(req);
		}

		public KpiResponse GetFlowNotificationToKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowNotificationToKpi(req);
		}

		public KpiResponse GetCurrentFlowActionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetCurrentFlowActionKpi(req);
		}

		public KpiResponse GetFlowActionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowActionKpi(req);
		}

		public KpiResponse GetCurrentFlowActionToKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetCurrentFlowActionToKpi(req);
		}

		public KpiResponse GetFlowActionToKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetFlowActionToKpi(req);
		}

		public KpiResponse GetTemplateProductionVersionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetTemplateProductionVersionKpi(req);
		}

		public TemplateKpiRequestResponse UpdateTemplateKpi(TemplateKpiMessage req)
		{
			return TemplateKpiAction.UpdateTemplateKpi(req);
		}

		public VoidResponse DeleteTemplateKpi(SimpleTemplateKpiRequest req)
		{
            // Deletes by KpiId alone; other fields of SimpleTemplateKpiRequest are ignored.
            TemplateKpiAction.DeleteTemplateKpiById(req.KpiId);
			// Built here rather than taken from the action, matching DeleteMyTemplateKpi.
			return new VoidResponse();
		}

		public bool ExistsTemplateKpi(TemplateKpiRequestResponse req)
		{
			// Checks existence by KpiId only and returns the action's boolean result unchanged.
			return TemplateKpiAction.ExistsTemplateKpiById(req.KpiId);
		}

		public List<TemplateKpiMessage> GetTemplateKpis(TemplateKpiRequestResponse req)
		{
			return TemplateKpiAction.GetTemplateKpis(req);
		}

		public List<TemplateKpiMessage> GetTemplateKpisRestrictedByPermissions(TemplateKpiRequestResponse req)
		{
            // Same request type as GetTemplateKpis, but it calls the action's
            // permission-restricted variant.
            return TemplateKpiAction.GetTemplateKpisRestrictedByPermissions(req);
		}

		public TemplateKpiMessage GetTemplateKpi(SimpleTemplateKpiRequest req)
		{
			// Both single-KPI getters take KpiId; the WithPermissions one below calls a different
			// action method.
			return TemplateKpiAction.GetTemplateKpiById(req.KpiId);
		}

		public TemplateKpiMessage GetTemplateKpiWithPermissions(SimpleTemplateKpiRequest req)
		{
			return TemplateKpiAction.GetTemplateKpiWithPermissionsById(req.KpiId);
		}

		public VoidResponse ImportTemplateKpi(TemplateKpiMessage req)
		{
			// Unlike the deletes, this returns the VoidResponse produced by the action itself.
			return TemplateKpiAction.ImportTemplateKpi(req);
		}

		public KpiResponse GetMyFlowActionKpi(KpiRequest req)
		{
			return TemplateKpiAction.GetMyFlowActionKpi(req);
		}


    }
}
