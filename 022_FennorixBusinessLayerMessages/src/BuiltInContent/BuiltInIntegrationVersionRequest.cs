/*
 * Session-bound request naming one version by VersionId, together with the IntegrationId it is
 * looked up under.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class BuiltInIntegrationVersionRequest : BaseRequestWithSession
    {
        public Guid IntegrationId { get; set; }
        public Guid VersionId { get; set; }
    }
}
