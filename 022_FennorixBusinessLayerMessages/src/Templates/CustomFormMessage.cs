using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The custom forms of a template as a typed DataSet, one CustomForm row each; FromDesignerId
    /// names the form in the designer that made it.
    /// </summary>
    [Serializable]
    public class CustomFormMessage : MessageDataSet
    {
        public CustomFormMessage() : base("CustomFormMessage")
        {
            Tables.Add(new CustomFormDataTable());
        }

        protected CustomFormMessage(SerializationInfo info, StreamingContext context) : this()
        {
            // this() adds the CustomForm table before ReadSerializedData(info) fills it.
            ReadSerializedData(info);
        }

        public CustomFormDataTable CustomForm
        {
            // Must match base("CustomForm"); with any other name the lookup returns null.
            get { return (CustomFormDataTable)Tables["CustomForm"]; }
        }

        [Serializable]
        public class CustomFormDataTable : MessageDataTable<CustomFormRow>
        {
            public CustomFormDataTable() : base("CustomForm")
            {
                // The column accessors and row properties use these names as keys, so rename them
                // together.
                AddColumn("Id", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("FromDesignerId", typeof(string));
            }

            protected CustomFormDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn IdColumn
            {
                get { return Columns["Id"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataColumn FromDesignerIdColumn
            {
                get { return Columns["FromDesignerId"]; }
            }

            public int Count
            {
                // Same as Rows.Count, so it counts rows in every state, including Deleted rows not
                // yet accepted.
                get { return Rows.Count; }
            }

            public CustomFormRow NewCustomFormRow()
            {
                // NewRowFromBuilder makes this cast hold. The row is detached until
                // AddCustomFormRow.
                return (CustomFormRow)NewRow();
            }

            public void AddCustomFormRow(CustomFormRow row)
            {
                Rows.Add(row);
            }

            public void RemoveCustomFormRow(CustomFormRow row)
            {
                // Remove drops the row outright rather than marking it Deleted.
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CustomFormRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Clone and Copy build through this, so they keep the typed table.
                return new CustomFormDataTable();
            }
        }

        public class CustomFormRow : MessageDataRow
        {
            internal CustomFormRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Id
            {
                get { return Get<string>("Id"); }
                set { this["Id"] = value; }
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            public string Description
            {
                get { return Get<string>("Description"); }
                set { this["Description"] = value; }
            }

            public string FromDesignerId
            {
                get { return Get<string>("FromDesignerId"); }
                set { this["FromDesignerId"] = value; }
            }

            /// <summary>
            /// The form's id (the Id column).
            /// </summary>
            public string CustomFormId
            {
                // This is a read-only alias; to change the value, set Id.
                get { return Id; }
            }

            /// <summary>
            /// Whether the form was made in the form designer: it has a FromDesignerId.
            /// </summary>
            public bool IsFromDesigner
            {
                // && stops at the null check, so Length is read only on a stored value. A null
                // gives false, "" gives false, and any other text gives true.
                get { return !IsNull("FromDesignerId") && FromDesignerId.Length > 0; }
            }

            /// <summary>
            /// Whether the sites render the form with their own MVC views: it was not made in the
            /// form designer, whose forms the task site renders.
            /// </summary>
            public bool IsMvc
            {
                // Exactly the opposite of IsFromDesigner, so an empty FromDesignerId counts as
                // MVC.
                get { return !IsFromDesigner; }
            }
        }
    }
}
