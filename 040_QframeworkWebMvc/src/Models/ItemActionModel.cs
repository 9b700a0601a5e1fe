using System.Collections.Generic;
using Newtonsoft.Json;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// An action offered on the items of a list or table: its icon and text, where it sits, when it
    /// is enabled and what it calls.
    /// </summary>
    public partial class ItemActionModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string IconClass { get; set; }
        public string Url { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// Enabled only while exactly one item is selected.
        /// </summary>
        public bool AppliesToOnlyOne { get; set; }

        /// <summary>
        /// Enabled whatever the selection, even with nothing selected.
        /// </summary>
        public bool KeepAlways { get; set; }

        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// The action kind, under the lower-case name the client script reads.
        /// </summary>
        public ItemActionType type { get; set; }

        [JsonIgnore]
        public ItemActionType Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
