/*
 * Session-bound request that selects one connection parameter type by ParameterTypeId.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class ConnectionParameterTypeRequest : BaseRequestWithSession
    {
        public Guid ParameterTypeId { get; set; }
    }
}
