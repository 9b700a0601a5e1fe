using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The data of a template as a typed DataSet: one TemplateData row per data, its default values
    /// as Value rows and its parameters as Dependencies rows, both under their data row.
    /// </summary>
    [Serializable]
    public class TemplateDataMessage : MessageDataSet
    {
        public TemplateDataMessage() : base("TemplateDataMessage")
        {
            // The tables go in before the relations. The IdColumn and TemplateDataIdColumn used
            // below look their tables up by name and would find none if the relations came first.
            Tables.Add(new TemplateDataDataTable());
            Tables.Add(new ValueDataTable());
            Tables.Add(new DependenciesDataTable());
            // These relation names are the strings passed by GetValueRows, GetDependenciesRows,
            // the TemplateDataRow properties and the Add...Row overloads. Renaming one here means
            // renaming it there too.
            AddRelation("TemplateData_Value", TemplateData.IdColumn, Value.TemplateDataIdColumn);
            AddRelation("TemplateData_Dependencies", TemplateData.IdColumn, Dependencies.TemplateDataIdColumn);
        }

        /// <summary>
        /// Chains to the public constructor so the typed tables and both relations exist before
        /// ReadSerializedData runs.
        /// </summary>
        protected TemplateDataMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public TemplateDataDataTable TemplateData
        {
            get { return (TemplateDataDataTable)Tables["TemplateData"]; }
        }

        public ValueDataTable Value
        {
            get { return (ValueDataTable)Tables["Value"]; }
        }

        public DependenciesDataTable Dependencies
        {
            get { return (DependenciesDataTable)Tables["Dependencies"]; }
        }

        [Serializable]
        public class TemplateDataDataTable : MessageDataTable<TemplateDataRow>
        {
            public TemplateDataDataTable() : base("TemplateData")
            {
                // These column names are the string keys used by every TemplateDataRow accessor
                // and by AddTemplateDataRow.
                AddColumn("Id", typeof(string));
                AddColumn("IsArray", typeof(bool));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("DefaultValue", typeof(string));
                AddColumn("DomainId", typeof(string));
                AddColumn("GroupName", typeof(string));
                AddColumn("LineBlock", typeof(string));
                AddColumn("Label", typeof(string));
                // TabOrder is an Int16 column, so the property and AddTemplateDataRow take a
                // short. Values outside -32768 to 32767 cannot be stored.
                AddColumn("TabOrder", typeof(short));
                AddColumn("ToolTip", typeof(string));
                AddColumn("Format", typeof(string));
                AddColumn("DomainName", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected TemplateDataDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn IdColumn
            {
                get { return Columns["Id"]; }
            }

            public DataColumn IsArrayColumn
            {
                get { return Columns["IsArray"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataColumn DefaultValueColumn
            {
                get { return Columns["DefaultValue"]; }
            }

            public DataColumn DomainIdColumn
            {
                get { return Columns["DomainId"]; }
            }

            public DataColumn GroupNameColumn
            {
                get { return Columns["GroupName"]; }
            }

            public DataColumn LineBlockColumn
            {
                get { return Columns["LineBlock"]; }
            }

            public DataColumn LabelColumn
            {
                get { return Columns["Label"]; }
            }

            public DataColumn TabOrderColumn
            {
                get { return Columns["TabOrder"]; }
            }

            public DataColumn ToolTipColumn
            {
                get { return Columns["ToolTip"]; }
            }

            public DataColumn FormatColumn
            {
                get { return Columns["Format"]; }
            }

            public DataColumn DomainNameColumn
            {
                get { return Columns["DomainName"]; }
            }

            public TemplateDataRow NewTemplateDataRow()
            {
                return (TemplateDataRow)NewRow();
            }

            public void AddTemplateDataRow(TemplateDataRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Adds only the data row itself. Its Value and Dependencies rows go in through
            /// AddValueRow and AddDependenciesRow, with this row as the parent.
            /// </summary>
            public TemplateDataRow AddTemplateDataRow(string id, bool isArray, string name, string description, string defaultValue, string domainId, string groupName, string lineBlock, string label, short tabOrder, string toolTip, string format, string domainName)
            {
                TemplateDataRow row = NewTemplateDataRow();
                row["Id"] = id;
                row["IsArray"] = isArray;
                row["Name"] = name;
                row["Description"] = description;
                row["DefaultValue"] = defaultValue;
                row["DomainId"] = domainId;
                row["GroupName"] = groupName;
                row["LineBlock"] = lineBlock;
                row["Label"] = label;
                row["TabOrder"] = tabOrder;
                row["ToolTip"] = toolTip;
                row["Format"] = format;
                row["DomainName"] = domainName;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Rows.Remove drops the row outright instead of marking it Deleted, so GetChanges will
            /// not report it.
            /// </summary>
            public void RemoveTemplateDataRow(TemplateDataRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every row this table creates, by NewRow or while loading, comes from here.
            /// NewTemplateDataRow's cast depends on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TemplateDataRow(builder);
            }

            /// <summary>
            /// DataTable.Clone and Copy call this, so a clone is again a TemplateDataDataTable with
            /// typed rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new TemplateDataDataTable();
            }
        }

        public class TemplateDataRow : MessageDataRow
        {
            internal TemplateDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Id
            {
                get { return Get<string>("Id"); }
                set { this["Id"] = value; }
            }

            public bool IsArray
            {
                get { return Get<bool>("IsArray"); }
                set { this["IsArray"] = value; }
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

            public string DefaultValue
            {
                get { return Get<string>("DefaultValue"); }
                set { this["DefaultValue"] = value; }
            }

            /// <summary>
            /// The default value of a new instance of the data: the DefaultValue column.
            /// </summary>
            public string DefaultValueForNewInstance
            {
                get { return DefaultValue; }
                // Writes DefaultValue itself, so both properties always show the same text.
                set { DefaultValue = value; }
            }

            public string DomainId
            {
                get { return Get<string>("DomainId"); }
                set { this["DomainId"] = value; }
            }

            public string GroupName
            {
                get { return Get<string>("GroupName"); }
                set { this["GroupName"] = value; }
            }

            public string LineBlock
            {
                get { return Get<string>("LineBlock"); }
                set { this["LineBlock"] = value; }
            }

            public string Label
            {
                get { return Get<string>("Label"); }
                set { this["Label"] = value; }
            }

            public short TabOrder
            {
                get { return Get<short>("TabOrder"); }
                set { this["TabOrder"] = value; }
            }

            public string ToolTip
            {
                get { return Get<string>("ToolTip"); }
                set { this["ToolTip"] = value; }
            }

            public string Format
            {
                get { return Get<string>("Format"); }
                set { this["Format"] = value; }
            }

            public string DomainName
            {
                get { return Get<string>("DomainName"); }
                set { this["DomainName"] = value; }
            }

            /// <summary>
            /// Children are matched by their TemplateDataId against this row's Id. An empty array
            /// comes back, not null, when there are none.
            /// </summary>
            public ValueRow[] GetValueRows()
            {
                return (ValueRow[])GetChildRows("TemplateData_Value");
            }

            /// <summary>
            /// Matched the same way as GetValueRows, through TemplateDataId. Empty when the data
            /// has no parameters.
            /// </summary>
            public DependenciesRow[] GetDependenciesRows()
            {
                return (DependenciesRow[])GetChildRows("TemplateData_Dependencies");
            }
        }

        [Serializable]
        public class ValueDataTable : MessageDataTable<ValueRow>
        {
            public ValueDataTable() : base("Value")
            {
                // TemplateDataId is the child key of TemplateData_Value. AddValueRow fills it
                // through SetParentRow and does not take it as a parameter.
                AddColumn("Instance", typeof(int));
                AddColumn("Value", typeof(string));
                AddColumn("TemplateDataId", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected ValueDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn InstanceColumn
            {
                get { return Columns["Instance"]; }
            }

            public DataColumn ValueColumn
            {
                get { return Columns["Value"]; }
            }

            public DataColumn TemplateDataIdColumn
            {
                get { return Columns["TemplateDataId"]; }
            }

            public ValueRow NewValueRow()
            {
                return (ValueRow)NewRow();
            }

            public void AddValueRow(ValueRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// SetParentRow copies the parent's Id into TemplateDataId. The relation exists only
            /// once this table sits in a TemplateDataMessage, whose constructor creates it. A null
            /// parent leaves TemplateDataId null, so the value belongs to no data row.
            /// </summary>
            public ValueRow AddValueRow(int instance, string value, TemplateDataRow parentTemplateDataRow)
            {
                ValueRow row = NewValueRow();
                row["Instance"] = instance;
                row["Value"] = value;
                // Linked before Rows.Add, so the row enters the table already under its parent.
                row.SetParentRow(parentTemplateDataRow, ParentRelations["TemplateData_Value"]);
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Removed outright, not marked Deleted, so GetChanges will not list it.
            /// </summary>
            public void RemoveValueRow(ValueRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every ValueRow comes from here. NewValueRow's cast and the cast in GetValueRows rely
            /// on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ValueRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new ValueDataTable();
            }
        }

        public class ValueRow : MessageDataRow
        {
            internal ValueRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int Instance
            {
                get { return Get<int>("Instance"); }
                set { this["Instance"] = value; }
            }

            public string Value
            {
                get { return Get<string>("Value"); }
                set { this["Value"] = value; }
            }

            /// <summary>
            /// GetValueRows finds this row by this column, so changing it moves the value to
            /// another data row.
            /// </summary>
            public string TemplateDataId
            {
                get { return Get<string>("TemplateDataId"); }
                set { this["TemplateDataId"] = value; }
            }

            /// <summary>
            /// Null when no TemplateData row has the Id held in TemplateDataId. Setting it writes
            /// the new parent's Id into TemplateDataId, so the parent must be a row of this
            /// message's TemplateData table.
            /// </summary>
            public TemplateDataRow TemplateDataRow
            {
                get { return (TemplateDataRow)GetParentRow("TemplateData_Value"); }
                set { SetParentRow(value, Table.ParentRelations["TemplateData_Value"]); }
            }
        }

        [Serializable]
        public class DependenciesDataTable : MessageDataTable<DependenciesRow>
        {
            public DependenciesDataTable() : base("Dependencies")
            {
                // TemplateDataId is the child key of TemplateData_Dependencies. AddDependenciesRow
                // fills it through SetParentRow.
                AddColumn("Name", typeof(string));
                AddColumn("Direction", typeof(string));
                AddColumn("DataId", typeof(string));
                AddColumn("TemplateDataId", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected DependenciesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DirectionColumn
            {
                get { return Columns["Direction"]; }
            }

            public DataColumn DataIdColumn
            {
                get { return Columns["DataId"]; }
            }

            public DataColumn TemplateDataIdColumn
            {
                get { return Columns["TemplateDataId"]; }
            }

            public DependenciesRow NewDependenciesRow()
            {
                return (DependenciesRow)NewRow();
            }

            public void AddDependenciesRow(DependenciesRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// As with AddValueRow, the parent's Id is copied into TemplateDataId. The relation
            /// comes only from TemplateDataMessage's constructor, and a null parent leaves the row
            /// unlinked.
            /// </summary>
            public DependenciesRow AddDependenciesRow(string name, string direction, string dataId, TemplateDataRow parentTemplateDataRow)
            {
                DependenciesRow row = NewDependenciesRow();
                row["Name"] = name;
                row["Direction"] = direction;
                row["DataId"] = dataId;
                row.SetParentRow(parentTemplateDataRow, ParentRelations["TemplateData_Dependencies"]);
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Removed outright, not marked Deleted, so GetChanges will not list it.
            /// </summary>
            public void RemoveDependenciesRow(DependenciesRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every DependenciesRow comes from here. NewDependenciesRow's cast depends on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DependenciesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new DependenciesDataTable();
            }
        }

        public class DependenciesRow : MessageDataRow
        {
            internal DependenciesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            public string Direction
            {
                get { return Get<string>("Direction"); }
                set { this["Direction"] = value; }
            }

            public string DataId
            {
                get { return Get<string>("DataId"); }
                set { this["DataId"] = value; }
            }

            public string TemplateDataId
            {
                get { return Get<string>("TemplateDataId"); }
                set { this["TemplateDataId"] = value; }
            }

            /// <summary>
            /// Null when no TemplateData row matches TemplateDataId. Setting it copies the parent's
            /// Id into TemplateDataId.
            /// </summary>
            public TemplateDataRow TemplateDataRow
            {
                get { return (TemplateDataRow)GetParentRow("TemplateData_Dependencies"); }
                set { SetParentRow(value, Table.ParentRelations["TemplateData_Dependencies"]); }
            }
        }
    }
}
