/*
 * Serializable response holding a list of CustomPropertyMessage items.
 */
using Fennorix.BusinessLayer.Messages.Security;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Configuration
{
    [Serializable()]
    public class SecurityMemberExtensionPropertiesResponse
    {
        /// <summary>
        /// Properties is set to an empty list here, so a response with no properties still has a
        /// non-null list.
        /// </summary>
        public SecurityMemberExtensionPropertiesResponse()
        {
            Properties = new List<CustomPropertyMessage>();
        }
        public List<CustomPropertyMessage> Properties
        {
            get;
            set;
        }
    }
}
