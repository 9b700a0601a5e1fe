using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An item of the site's menu (the package's links tree as the layout shows it).
    /// </summary>
    public class MenuItemModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Target { get; set; }
        public PackageLinkType Type { get; set; }
        public IconItemBaseModel Icon { get; set; }
        public List<MenuItemModel> ChildItems { get; set; } = new List<MenuItemModel>();
    }
}
