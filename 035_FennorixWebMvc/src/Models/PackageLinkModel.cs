using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A link of the package's links tree; a system link takes its name and URL from its type.
    /// </summary>
    public class PackageLinkModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Target { get; set; }
        public PackageLinkType Type { get; set; }
        public bool IsSystemLink => Type != PackageLinkType.Custom && Type != PackageLinkType.Folder;
        public IconItemBaseModel Icon { get; set; }
        public List<PackageLinkModel> ChildNodes { get; set; } = new List<PackageLinkModel>();
    }
}
