/*
 * Session-bound request that names one integration group by its GroupId.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class BuiltInIntegrationGroupRequest : BaseRequestWithSession
    {
        public Guid GroupId { get; set; }
    }
}
