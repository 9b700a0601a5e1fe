/*
 * Serializable, session-bound set of package properties: id, name, description, container, owner
 * and a flag to notify changes.
 */
using System;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    [Serializable]
    public class UpdatePackagePropertiesRequest: BaseRequestWithSession
    {
        public Guid PackageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid ContainerId { get; set; }
        public bool NotifyChanges { get; set; }
        public Guid OwnerId { get; set; }

        /// <summary>
        /// Virtual so that a subclass can pin the type; the template subclass overrides it with a
        /// fixed value.
        /// </summary>
        public virtual PackageType PackageType { get; set; }
    }
}
