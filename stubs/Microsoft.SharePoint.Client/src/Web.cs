// Stand-in for the SharePoint client object model (CSOM): site, lists, content types and fields,
// read through the site's REST endpoint by ClientRuntimeContext.ExecuteQuery.
namespace Microsoft.SharePoint.Client
{
    using System;
    using Newtonsoft.Json.Linq;

    public enum FileSystemObjectType
    {
        File = 0,
        Folder = 1
    }

    public sealed class Web : ClientObject
    {
        internal Web(ClientRuntimeContext context) : base(context, "web")
        {
            Lists = new ListCollection(context, "web/lists");
        }

        public ListCollection Lists { get; }

        /// <summary>
        /// Loading a Web sets no property in this stub; in CSOM a loaded Web carries its title, URL
        /// and other properties.
        /// </summary>
        internal override void Fill(JToken json)
        {
        }
    }

    public sealed class ListCollection : ClientObjectCollection<List>
    {
        internal ListCollection(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        public List GetById(Guid id) => new List(Context, Path + "(guid'" + id + "')") { Id = id };

        protected override List CreateItem(JToken json) => GetById((Guid)json["Id"]);
    }

    public sealed class List : ClientObject
    {
        internal List(ClientRuntimeContext context, string path) : base(context, path)
        {
            Fields = new FieldCollection(context, path + "/fields");
            ContentTypes = new ContentTypeCollection(context, path + "/contenttypes");
        }

        public Guid Id { get; internal set; }

        public string Title { get; private set; }

        public FieldCollection Fields { get; }

        public ContentTypeCollection ContentTypes { get; }

        public ListItemCollection GetItems(CamlQuery query) => new ListItemCollection(Context, Path + "/GetItems", query);

        internal override void Fill(JToken json)
        {
            Id = (Guid)json["Id"];
            Title = (string)json["Title"];
        }
    }

    public sealed class ContentTypeId
    {
        internal ContentTypeId(string value)
        {
            StringValue = value;
        }

        public string StringValue { get; }

        public override string ToString() => StringValue;
    }

    public sealed class ContentTypeCollection : ClientObjectCollection<ContentType>
    {
        internal ContentTypeCollection(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        public ContentType GetById(string contentTypeId) => new ContentType(Context, Path + "(" + OData.Literal(contentTypeId) + ")", contentTypeId);

        protected override ContentType CreateItem(JToken json) => GetById((string)json["Id"]?["StringValue"]);
    }

    public sealed class ContentType : ClientObject
    {
        internal ContentType(ClientRuntimeContext context, string path, string id) : base(context, path)
        {
            Id = new ContentTypeId(id);
            Fields = new FieldCollection(context, path + "/fields");
        }

        public ContentTypeId Id { get; private set; }

        public string Name { get; private set; }

        public FieldCollection Fields { get; }

        internal override void Fill(JToken json)
        {
            Id = new ContentTypeId((string)json["Id"]?["StringValue"]);
            Name = (string)json["Name"];
        }
    }
}
