/*
 * Session-bound request naming a package by id, with an IsCompatible flag passed through as given.
 */
using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckInOutPackageRequest : BaseRequestWithSession
    {
        public Guid PackageId { get; set; }

        public bool IsCompatible { get; set; }
    }
}
