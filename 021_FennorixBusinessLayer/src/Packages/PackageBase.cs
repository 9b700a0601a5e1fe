using System;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A package of the tree, as the data adapters of its items take it: the package whose items
    /// are read or written.
    /// </summary>
    public class PackageBase
    {
        public PackageBase()
        {
        }

        public PackageBase(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
