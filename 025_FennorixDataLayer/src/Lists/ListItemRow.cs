using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// A stored view, chart or KPI: its columns, and its entity's XML as Definition.
    /// </summary>
    public class ListItemRow
    {
        public Guid Id { get; set; }
        public Guid PackageId { get; set; }
        public Guid OwnerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ItemType { get; set; }
        public bool IsHighlight { get; set; }
        public bool IsSystem { get; set; }
        public bool RestrictPermissions { get; set; }
        public string Definition { get; set; }
        public List<PackageItemPermission> Permissions { get; set; }
    }
}
