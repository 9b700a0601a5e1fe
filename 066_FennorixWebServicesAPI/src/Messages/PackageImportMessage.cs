/*
 * Imports a package beneath the parent package given by Guid, using the given import options.
 */
using System;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class PackageImportMessage
    {
        public PackageMessage Package { get; set; }
        public Guid ParentPackageId { get; set; }
        public PackageImportOptions Options { get; set; }
    }
}
