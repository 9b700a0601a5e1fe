/*
 * Session-bound request that pairs a package id with the new name to give it.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class RenamePackageRequest : BaseRequestWithSession
    {
        public Guid PackageId { get; set; }
        public string NewName { get; set; }
    }
}
