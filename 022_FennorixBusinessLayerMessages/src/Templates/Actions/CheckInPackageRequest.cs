/*
 * Session-bound request that names by id the package to check in.
 */
using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckInPackageRequest : BaseRequestWithSession
    {
        public Guid PackageId { get; set; }
    }
}
