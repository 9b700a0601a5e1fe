/*
 * Session-bound request naming a package by id and listing the package operations to apply to it.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class ApplyPackageOperationsRequest : BaseRequestWithSession
    {
        public ApplyPackageOperationsRequest()
        {
        }

        public ApplyPackageOperationsRequest(Guid packageId, List<PackageOperationMessage> operations)
        {
            // The list passed in replaces the default empty list by reference, so a null argument
            // leaves Operations null.
            this.PackageId = packageId;
            this.Operations = operations;
        }

        public virtual Guid PackageId { get; set; }

        public List<PackageOperationMessage> Operations { get; set; } = new List<PackageOperationMessage>();        
    }
}
