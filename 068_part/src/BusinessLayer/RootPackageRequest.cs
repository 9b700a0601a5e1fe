using System;
using Fennorix.BusinessLayer.Messages.Templates;

// SortableListBase imports this name as a namespace; the message of the same name holds the root
// package's request (SimplePackageRequestResponse.RootPackageRequest).
namespace Fennorix.BusinessLayer.Messages.Templates.SimplePackageRequestResponse
{
    /// <summary>
    /// The root of the tenant's package tree, whose flows the BPA's lists show.
    /// </summary>
    public static class RootPackageRequest
    {
        public static Guid PackageId
        {
            get { return NewPackageRequest.RootPackageId; }
        }
    }
}
