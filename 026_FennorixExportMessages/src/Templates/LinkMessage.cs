using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// A link of the site's menu as the link export file holds it, with the links under it.
    /// </summary>
    [Serializable]
    public class LinkMessage
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Target { get; set; }
        public PackageLinkType Type { get; set; }
        public string IconName { get; set; }
        public List<LinkMessage> ChildNodes { get; set; } = new List<LinkMessage>();

        /// <summary>
        /// The package the link belongs to, where the REST API's import puts it.
        /// </summary>
        public Guid PackageId { get; set; }
    }
}
