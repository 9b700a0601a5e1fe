/*
 * Forwards security-descriptor and status queries to a SecurityAction. That action is created
 * fresh from the gateway's ActionId each time a method runs. Three methods pass the whole request
 * through, while two pass on only the request's Item Guid.
 */
using Fennorix.BackEnd.BusinessActions.Security;
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages;
using System;


namespace Fennorix.Backend.BusinessActionsGateway.Security
{
	public class SecurityActionGateway : BaseGateway
	{
		/// <summary>
		/// Each read builds a new action, so no action instance outlives a single gateway call.
		/// </summary>
		SecurityAction SecurityAction
		{
			get
			{
                return new SecurityAction(ActionId);
			}
		}

		public List<PackageOperation> GetMyPackageSecurityDescriptor(GenericItemRequest<Guid> req)
		{
            // Only the Item Guid reaches the action, with a fixed false as its second argument.
            return SecurityAction.GetMyPackageSecurityDescriptorModel(req.Item, false);
		}

		public ServiceStatusMessage GetStatus(VoidRequest req)
		{
            return SecurityAction.GetStatus(req);
		}

		public List<string> GetToolUserSecurityDescriptor(GenericSecurityItemRequest<string> req)
		{
            return SecurityAction.GetToolUserSecurityDescriptor(req);
		}

		public List<string> GetOrganizationNodeUserSecurityDescriptor(GenericSecurityItemRequest<Guid> req)
		{
			return SecurityAction.GetOrganizationNodeUserSecurityDescriptor(req);
		}

		public List<string> GetMyWorkQueueUserSecurityDescriptor(GenericItemRequest<Guid> req)
		{
			// Only Item is used; a null req throws NullReferenceException when Item is read.
			return SecurityAction.GetMyWorkQueueUserSecurityDescriptorById(req.Item);
		}


    }
}
