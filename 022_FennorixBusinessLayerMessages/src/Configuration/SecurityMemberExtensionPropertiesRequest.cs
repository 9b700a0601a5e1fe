/*
 * Serializable request carrying only a SecurityMemberType, in addition to the session data it
 * inherits.
 */
using Qframework.BackEnd.Messages;
using Qframework.Common;
using System;

namespace Fennorix.BusinessLayer.Messages.Configuration
{
    [Serializable()]
    public class SecurityMemberExtensionPropertiesRequest : BaseRequestWithSession
    {
        
        public SecurityMemberType SecurityMemberType { get; set; }
    }
}
