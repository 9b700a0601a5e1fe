/*
 * Session-bound request naming the package to check out, with an IsCompatible flag.
 */
using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckoutPackageRequest : BaseRequestWithSession
    {
        public Guid PackageId { get; set; }

        public bool IsCompatible { get; set; }
    }
}
