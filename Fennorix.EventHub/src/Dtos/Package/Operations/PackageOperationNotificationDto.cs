using System;

namespace Fennorix.EventHub.Dtos.Package.Operations
{
    /// <summary>
    /// What an operation applied to a package's working copy did to one item; the type name tells
    /// the operation.
    /// </summary>
    public abstract class PackageOperationNotificationDto
    {
        public string Operation
        {
            get { return GetType().Name; }
        }

        public Guid Id { get; set; }
    }
}
