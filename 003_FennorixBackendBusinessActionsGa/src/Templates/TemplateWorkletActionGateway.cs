/*
 * Reads template worklets and the template versions or worklets that reference one, through a
 * TemplateWorkletAction made from the gateway's ActionId per call. Package-scoped lists pass only
 * PackageId. Worklet and flow-step lookups pass the whole request.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Flows;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class TemplateWorkletActionGateway : BaseGateway
	{
		/// <summary>
		/// Built on each read, so each method call works with its own action.
		/// </summary>
		TemplateWorkletAction TemplateWorkletAction
		{
			get
			{
                return new TemplateWorkletAction(ActionId);
			}
		}

		public List<WorkletMessage> GetReferencingTemplateWorklets(TemplateWorkletRequest req)
		{
			return TemplateWorkletAction.GetReferencingTemplateWorklets(req);
		}

		public List<SimpleTemplateVersionRequestResponse> GetReferencingTemplateVersions(TemplateWorkletRequest req)
		{
			return TemplateWorkletAction.GetReferencingTemplateVersions(req);
		}

		public List<WorkletMessage> GetTemplateWorklets(SimplePackageRequestResponse req)
		{
            // Only PackageId reaches the action.
            return TemplateWorkletAction.GetTemplateWorkletsByPackageId(req.PackageId);
		}

		public WorkletMessage GetTemplateWorklet(TemplateWorkletRequest req)
		{
            return TemplateWorkletAction.GetTemplateWorklet(req);
		}

		public List<WorkletMessage> GetInheritedTemplateWorklets(SimplePackageRequestResponse req)
		{
			// The inherited list also uses only PackageId.
			return TemplateWorkletAction.GetInheritedTemplateWorkletsByPackageId(req.PackageId);
		}

		/// <summary>
		/// A FlowStepRequest is passed whole for both the parent and the referenced worklet lookup.
		/// </summary>
		public WorkletMessage GetParentTemplateWorklet(FlowStepRequest req)
		{
			return TemplateWorkletAction.GetParentTemplateWorklet(req);
		}

		public WorkletMessage GetReferencedTemplateWorklet(FlowStepRequest req)
		{
			return TemplateWorkletAction.GetReferencedTemplateWorklet(req);
		}


    }
}
