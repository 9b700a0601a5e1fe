using System;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A folder of the solution tree: a package that holds templates and other packages.
    /// </summary>
    public class Package : PackageBase
    {
        /// <summary>
        /// The root of every tenant's tree (NewPackageRequest.RootPackageId).
        /// </summary>
        public static readonly Package RootPackage = new Package(new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940"));

        public Package()
        {
        }

        public Package(Guid id)
        {
            Id = id;
        }

        public Package(Package container, Guid id, string name, string description) : this(id)
        {
            Container = container;
            Name = name;
            Description = description;
        }

        public override Fennorix.Common.PackageType PackageType
        {
            get { return Fennorix.Common.PackageType.Container; }
        }
    }
}
