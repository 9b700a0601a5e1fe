using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A link of a package's link tree, or of a user's own tree when Owner is set.
    /// </summary>
    public class PackageLink
    {
        private List<PackageItemPermission> permissions = new List<PackageItemPermission>();
        private List<PackageLink> childNodes = new List<PackageLink>();

        public Guid Id { get; set; }

        public Guid PackageId { get; set; }

        /// <summary>
        /// Distinguishes a user's own link from a package link, per the class summary.
        /// </summary>
        public Guid Owner { get; set; }

        public Guid ParentLinkId { get; set; }

        public int Index { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Url { get; set; }

        public string Target { get; set; }

        public PackageLinkType Type { get; set; }

        public string IconName { get; set; }

        /// <summary>
        /// Nothing here ties this flag to whether Permissions holds entries.
        /// </summary>
        public bool RestrictPermissions { get; set; }

        public List<PackageItemPermission> Permissions { get { return permissions; } set { permissions = value; } }

        /// <summary>
        /// Children are held apart from their ParentLinkId. Nothing here keeps the two in step.
        /// </summary>
        public List<PackageLink> ChildNodes { get { return childNodes; } set { childNodes = value; } }
    }
}
