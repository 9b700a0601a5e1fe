/*
 * Imports an organization model beneath the parent node given by Guid, with options for fixing
 * references and updating calendars.
 */
using System;
using Fennorix.Export.Messages.Organization;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class OrganizationNodeImportMessage
    {
        public OrganizationModelMessage OrganizationModel { get; set; }
        public Guid ParentNodeId { get; set; }
        public NodeImportOptions Options { get; set; }
    }
}
