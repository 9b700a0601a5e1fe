/*
 * Session-bound request that looks up users under one organization node by matching name/value
 * pairs held in the extended-properties dictionary, with IsOr as its only flag.
 */
using System;
using Fennorix.Common.Settings;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;
using Qframework.Common.Collections;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
	public class UsersByExtendedPropertiesRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        public System.Guid NodeId { get; set; }

        public XmlSerializableDictionary<string, string> Properties { get; set; }

        public bool IsOr { get; set; }
    }
}
