using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The data domains of a template as a typed DataSet, one DataDomain row each: its data type, the
    /// control that edits it, its limits and its data source configuration as XML.
    /// </summary>
    [Serializable]
    public class DataDomainMessage : MessageDataSet
    {
        /// <summary>
        /// The DataDomain property finds this table by name and casts it, so the table's name and
        /// type must stay in step with that property.
        /// </summary>
        public DataDomainMessage() : base("DataDomainMessage")
        {
            Tables.Add(new DataDomainDataTable());
        }

        /// <summary>
        /// Chains to the public constructor so the typed table already exists when
        /// ReadSerializedData runs.
        /// </summary>
        protected DataDomainMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public DataDomainDataTable DataDomain
        {
            get { return (DataDomainDataTable)Tables["DataDomain"]; }
        }

        [Serializable]
        public class DataDomainDataTable : MessageDataTable<DataDomainRow>
        {
            /// <summary>
            /// These column names are the string keys used by every row accessor and by
            /// AddDataDomainRow. Renaming one means renaming it in all of them.
            /// </summary>
            public DataDomainDataTable() : base("DataDomain")
            {
                AddColumn("DomainId", typeof(string));
                AddColumn("DataType", typeof(string));
                AddColumn("DomainType", typeof(string));
                AddColumn("MinValue", typeof(decimal));
                AddColumn("MaxValue", typeof(decimal));
                AddColumn("DataSourceType", typeof(string));
                AddColumn("MaxLength", typeof(int));
                AddColumn("RequiresDataDescription", typeof(bool));
                AddColumn("ConfigurationXml", typeof(string));
                AddColumn("DataSourceConfigurationXml", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected DataDomainDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn DomainIdColumn
            {
                get { return Columns["DomainId"]; }
            }

            public DataColumn DataTypeColumn
            {
                get { return Columns["DataType"]; }
            }

            public DataColumn DomainTypeColumn
            {
                get { return Columns["DomainType"]; }
            }

            public DataColumn MinValueColumn
            {
                get { return Columns["MinValue"]; }
            }

            public DataColumn MaxValueColumn
            {
                get { return Columns["MaxValue"]; }
            }

            public DataColumn DataSourceTypeColumn
            {
                get { return Columns["DataSourceType"]; }
            }

            public DataColumn MaxLengthColumn
            {
                get { return Columns["MaxLength"]; }
            }

            public DataColumn RequiresDataDescriptionColumn
            {
                get { return Columns["RequiresDataDescription"]; }
            }

            public DataColumn ConfigurationXmlColumn
            {
                get { return Columns["ConfigurationXml"]; }
            }

            public DataColumn DataSourceConfigurationXmlColumn
            {
                get { return Columns["DataSourceConfigurationXml"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataDomainRow NewDataDomainRow()
            {
                return (DataDomainRow)NewRow();
            }

            public void AddDataDomainRow(DataDomainRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Stores every value it is given, so a limit passed as 0 is stored as 0 and not left
            /// null. IsNull("MinValue") is therefore false for rows made here.
            /// </summary>
            public DataDomainRow AddDataDomainRow(string domainId, string dataType, string domainType, decimal minValue, decimal maxValue, string dataSourceType, int maxLength, bool requiresDataDescription, string configurationXml, string dataSourceConfigurationXml, string name, string description)
            {
                DataDomainRow row = NewDataDomainRow();
                row["DomainId"] = domainId;
                row["DataType"] = dataType;
                row["DomainType"] = domainType;
                row["MinValue"] = minValue;
                row["MaxValue"] = maxValue;
                row["DataSourceType"] = dataSourceType;
                row["MaxLength"] = maxLength;
                row["RequiresDataDescription"] = requiresDataDescription;
                row["ConfigurationXml"] = configurationXml;
                row["DataSourceConfigurationXml"] = dataSourceConfigurationXml;
                row["Name"] = name;
                row["Description"] = description;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Rows.Remove drops the row outright instead of marking it Deleted, so GetChanges on
            /// this message will not report it.
            /// </summary>
            public void RemoveDataDomainRow(DataDomainRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every row this table creates, through NewRow or while loading data, comes from here.
            /// NewDataDomainRow's cast depends on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataDomainRow(builder);
            }

            /// <summary>
            /// DataTable.Clone and Copy call this for the new table, so a clone is again a
            /// DataDomainDataTable holding DataDomainRow rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new DataDomainDataTable();
            }
        }

        public class DataDomainRow : MessageDataRow
        {
            internal DataDomainRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string DomainId
            {
                get { return Get<string>("DomainId"); }
                set { this["DomainId"] = value; }
            }

            /// <summary>
            /// The domain's id, the same value as DomainId.
            /// </summary>
            public string Id
            {
                get { return DomainId; }
                // Writes the DomainId column, so a value set through Id or DomainId replaces the
                // other.
                set { DomainId = value; }
            }

            public string DataType
            {
                get { return Get<string>("DataType"); }
                set { this["DataType"] = value; }
            }

            public string DomainType
            {
                get { return Get<string>("DomainType"); }
                set { this["DomainType"] = value; }
            }

            /// <summary>
            /// Zero for a domain stored without this limit, as MaxValue and MaxLength are.
            /// </summary>
            public decimal MinValue
            {
                // Zero comes back both for a null column and for a stored 0. Check
                // IsNull("MinValue") to tell a missing limit from a limit of zero.
                get { return IsNull("MinValue") ? 0 : Get<decimal>("MinValue"); }
                // Setting it stores a value, after which IsNull("MinValue") is false until the
                // column is cleared some other way.
                set { this["MinValue"] = value; }
            }

            public decimal MaxValue
            {
                // As with MinValue, a stored 0 and a missing limit read alike; IsNull("MaxValue")
                // separates them.
                get { return IsNull("MaxValue") ? 0 : Get<decimal>("MaxValue"); }
                set { this["MaxValue"] = value; }
            }

            public string DataSourceType
            {
                get { return Get<string>("DataSourceType"); }
                set { this["DataSourceType"] = value; }
            }

            public int MaxLength
            {
                // A stored length of 0 and no length read alike; IsNull("MaxLength") separates
                // them.
                get { return IsNull("MaxLength") ? 0 : Get<int>("MaxLength"); }
                set { this["MaxLength"] = value; }
            }

            public bool RequiresDataDescription
            {
                get { return Get<bool>("RequiresDataDescription"); }
                set { this["RequiresDataDescription"] = value; }
            }

            public string ConfigurationXml
            {
                get { return Get<string>("ConfigurationXml"); }
                set { this["ConfigurationXml"] = value; }
            }

            public string DataSourceConfigurationXml
            {
                get { return Get<string>("DataSourceConfigurationXml"); }
                set { this["DataSourceConfigurationXml"] = value; }
            }

            /// <summary>
            /// Empty for a domain saved without a name.
            /// </summary>
            public string Name
            {
                // A null name and an empty name both read as empty here. Only IsNull("Name") tells
                // them apart.
                get { return IsNull("Name") ? string.Empty : Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            public string Description
            {
                get { return Get<string>("Description"); }
                set { this["Description"] = value; }
            }
        }
    }
}
