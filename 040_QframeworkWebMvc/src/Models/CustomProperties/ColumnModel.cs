/*
 * Holds one client table column's settings for JSON output. Each JsonProperty attribute fixes the
 * camelCase key the client reads. Nullable settings marked NullValueHandling.Ignore are left out
 * when null, while the plain bools are always written, false included.
 */
using Newtonsoft.Json;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One column of a client-side table: the row field it shows, its title and how it sorts,
    /// searches, formats and edits. Serialized to the table's column options.
    /// </summary>
    public partial class ColumnModel
    {
        public ColumnModel()
        {
        }

        /// <summary>
        /// With the formatter left null, the "formatter" key is left out of the JSON. For example,
        /// new ColumnModel("name", "Name") writes field, title and the bool flags.
        /// </summary>
        public ColumnModel(string field, string title, string formatter = null)
        {
            Field = field;
            Title = title;
            Formatter = formatter;
        }

        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Takes a client formatter name, such as those PropertyModel.GetFormatter returns.
        /// </summary>
        [JsonProperty("formatter", NullValueHandling = NullValueHandling.Ignore)]
        public string Formatter { get; set; }

        [JsonProperty("searchFormatter", NullValueHandling = NullValueHandling.Ignore)]
        public bool? SearchFormatter { get; set; }

        [JsonProperty("sorter", NullValueHandling = NullValueHandling.Ignore)]
        public string Sorter { get; set; }

        [JsonProperty("sortable")]
        public bool Sortable { get; set; }

        /// <summary>
        /// Searchable, Visible and Switchable start as true, so a new column is searchable, shown
        /// and switchable unless one of them is set to false.
        /// </summary>
        [JsonProperty("searchable")]
        public bool Searchable { get; set; } = true;

        [JsonProperty("visible")]
        public bool Visible { get; set; } = true;

        [JsonProperty("switchable")]
        public bool Switchable { get; set; } = true;

        [JsonProperty("checkbox")]
        public bool Checkbox { get; set; }

        [JsonProperty("align", NullValueHandling = NullValueHandling.Ignore)]
        public string Align { get; set; }

        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public string Width { get; set; }

        [JsonProperty("display", NullValueHandling = NullValueHandling.Ignore)]
        public string Display { get; set; }

        [JsonProperty("customSearch", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomSearch { get; set; }

        [JsonProperty("selectTextOnShow")]
        public bool SelectTextOnShow { get; set; }

        /// <summary>
        /// Inline editing options of the cell; null when the column is read-only.
        /// </summary>
        [JsonProperty("editable", NullValueHandling = NullValueHandling.Ignore)]
        public object Editable { get; set; }
    }
}
