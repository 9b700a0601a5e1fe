/*
 * Work-queue settings extended with the security roles attached to the queue.
 */
using System;
using Fennorix.BusinessLayer.Messages.Security;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
	public class WorkQueueConfigurationWithSecurityRolesMessage : WorkQueueConfigurationMessage
    {
        public SecurityRoleMessage SecurityRoles { get; set; }
    }
}
