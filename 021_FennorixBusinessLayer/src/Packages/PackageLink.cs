using System;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A link to a package (its fuller model comes with the lists area).
    /// </summary>
    public class PackageLink
    {
        public Guid Id { get; set; }
    }
}
