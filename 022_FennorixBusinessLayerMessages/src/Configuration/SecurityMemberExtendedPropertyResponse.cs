/*
 * Serializable response wrapping a single CustomPropertyMessage, which is null until assigned.
 */
using System;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Configuration
{
   
    [Serializable()]
    public class SecurityMemberExtendedPropertyResponse
    {
        
        public CustomPropertyMessage property { get; set; }
    }
}
