// Stand-in for the SharePoint client object model (CSOM): a list's items selected by a CAML query,
// read from the site's REST endpoint (POST {list}/GetItems with the query's view XML).
namespace Microsoft.SharePoint.Client
{
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;

    public class CamlQuery
    {
        public string ViewXml { get; set; }
    }

    public sealed class ListItemCollection : ClientObjectCollection<ListItem>
    {
        private readonly CamlQuery query;

        internal ListItemCollection(ClientRuntimeContext context, string path, CamlQuery query) : base(context, path)
        {
            this.query = query;
        }

        internal override JToken Body => new JObject { ["query"] = new JObject { ["ViewXml"] = query.ViewXml } };

        protected override ListItem CreateItem(JToken json) => new ListItem(Context, Path);
    }

    public sealed class ListItem : ClientObject
    {
        internal ListItem(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        /// <summary>
        /// The item's values by their fields' internal names.
        /// </summary>
        public Dictionary<string, object> FieldValues { get; } = new Dictionary<string, object>();

        internal override void Fill(JToken json)
        {
            FieldValues.Clear();
            foreach (var property in ((JObject)json).Properties())
            {
                FieldValues[property.Name] = property.Value is JValue value ? value.Value : property.Value.ToString();
            }
        }
    }
}
