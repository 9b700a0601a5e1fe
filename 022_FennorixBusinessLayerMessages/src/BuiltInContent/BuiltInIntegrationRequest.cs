/*
 * Serializable, session-bound request that selects one integration by IntegrationId.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
	[Serializable()]
	public class BuiltInIntegrationRequest : BaseRequestWithSession
	{
		public Guid IntegrationId { get; set; }
	}
}
