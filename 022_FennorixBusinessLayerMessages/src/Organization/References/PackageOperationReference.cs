/*
 * Serializable holder that names a package by Guid and name, with an AccessLevel, a typed
 * PackageOperation and an ApplyInheritance flag that defaults to false.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.Common;
    using Qframework.Common;

    [Serializable]
    public class PackageOperationReference
    {
        public Guid PackageId { get; set; }

        public string PackageName { get; set; }

        public AccessLevel AccessLevel { get; set; }

        public PackageOperation Operation { get; set; }

        public bool ApplyInheritance { get; set; }
    }
}
