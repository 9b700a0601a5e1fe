/*
 * Abstract contract for an operation that changes a package request/response in place and can
 * report notification DTOs about that change.
 */
using System.Collections.Generic;

namespace Fennorix.BackEnd.BusinessActions.Operations
{
    public abstract class PackageOperationBase
    {
        public abstract void Apply(Fennorix.BusinessLayer.Messages.Templates.PackageRequestResponse package);
        public abstract bool Notify { get; }
        public abstract List<Fennorix.EventHub.Dtos.Package.Operations.PackageOperationNotificationDto> GetNotifications();
    }
}
