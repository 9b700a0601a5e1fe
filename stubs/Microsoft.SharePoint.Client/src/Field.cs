// Stand-in for the SharePoint client object model (CSOM): fields and field values. A loaded field
// collection holds FieldDateTime, FieldUrl or FieldUser for those field types, else Field.
namespace Microsoft.SharePoint.Client
{
    using Newtonsoft.Json.Linq;

    public class Field : ClientObject
    {
        internal Field(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        public string InternalName { get; private set; }

        public string Title { get; private set; }

        public string TypeAsString { get; private set; }

        public bool ReadOnlyField { get; private set; }

        public bool Hidden { get; private set; }

        internal override void Fill(JToken json)
        {
            InternalName = (string)json["InternalName"];
            Title = (string)json["Title"];
            TypeAsString = (string)json["TypeAsString"];
            // A missing value reads as false here, while CSOM throws
            // PropertyOrFieldNotInitializedException for a property that was not loaded.
            ReadOnlyField = (bool?)json["ReadOnlyField"] ?? false;
            Hidden = (bool?)json["Hidden"] ?? false;
        }
    }

    public class FieldDateTime : Field
    {
        internal FieldDateTime(ClientRuntimeContext context, string path) : base(context, path)
        {
        }
    }

    public class FieldUrl : Field
    {
        internal FieldUrl(ClientRuntimeContext context, string path) : base(context, path)
        {
        }
    }

    public class FieldUser : Field
    {
        internal FieldUser(ClientRuntimeContext context, string path) : base(context, path)
        {
        }
    }

    public sealed class FieldCollection : ClientObjectCollection<Field>
    {
        internal FieldCollection(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        protected override Field CreateItem(JToken json)
        {
            var path = Path + "(guid'" + (string)json["Id"] + "')";
            switch ((string)json["TypeAsString"])
            {
                case "DateTime":
                    return new FieldDateTime(Context, path);
                case "URL":
                    return new FieldUrl(Context, path);
                case "User":
                case "UserMulti":
                    return new FieldUser(Context, path);
                default:
                    return new Field(Context, path);
            }
        }
    }

    public class FieldUrlValue
    {
        public string Url { get; set; }

        public string Description { get; set; }
    }

    public class FieldUserValue
    {
        public int LookupId { get; set; }
    }
}
