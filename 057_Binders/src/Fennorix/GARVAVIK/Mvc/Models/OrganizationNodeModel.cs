using System;
using System.Collections.Generic;
using Fennorix.GARVAVIK.Mvc.Models.Members;

namespace Fennorix.GARVAVIK.Mvc.Models
{
    /// <summary>
    /// An organization node as the node panel shows and posts it, under the Backend API's field names.
    /// </summary>
    public class OrganizationNodeModel
    {
        public static readonly Guid RootNodeId = Fennorix.BusinessLayer.Messages.Organization.OrganizationNodeRequest.RootNodeId;

        public Guid NodeId { get; set; }
        public Guid Id => NodeId;
        public Guid ParentNodeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public bool IsWorkQueue { get; set; }
        public string LdapPath { get; set; }
        public List<SecurityMemberModel> Managers { get; set; } = new List<SecurityMemberModel>();
        public WorkQueueConfigurationModel WorkQueueConfiguration { get; set; }
    }
}
