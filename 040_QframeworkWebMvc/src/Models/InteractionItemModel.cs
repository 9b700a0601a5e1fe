using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A property that holds a value the user reads or edits, with its options, dependencies and
    /// instance limits.
    /// </summary>
    public class InteractionItemModel : PropertyModel
    {
        public List<string> Values { get; set; }
        public DomainDataType DataType { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsMultivalued { get; set; }
        public bool AddAllowed { get; set; }
        public bool RemoveAllowed { get; set; }
        public bool RemoveIfNull { get; set; }
        public int MinInstances { get; set; }
        public int MaxInstances { get; set; } = 1;
        public System.Xml.Linq.XElement ConfigurationXml { get; set; }
        public string CustomGetValue { get; set; }
        public string CustomSetValue { get; set; }
        public string UpdateItemDependenciesHandler { get; set; }
        public List<KeyValuePair<string, string>> Dependencies { get; set; }
        public List<SelectListItem> ListOptions { get; set; }

        /// <summary>
        /// The form field name the value is posted under.
        /// </summary>
        public string GetBindName()
        {
            return TagBuilder.CreateSanitizedId(Name) ?? Name;
        }
    }
}
