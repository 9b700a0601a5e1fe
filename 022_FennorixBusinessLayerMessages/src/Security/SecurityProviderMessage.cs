/*
 * Carries security provider settings as a typed DataSet that holds one table of
 * SecurityProviderRow records. The parameterless constructor builds that table, and the
 * serialization constructor rebuilds it the same way before it reads the serialized rows into it.
 * The table makes each of its rows a SecurityProviderRow and makes its clones
 * SecurityProviderDataTable. Reading one of the first seven columns while it holds DBNull throws,
 * while the last three read DBNull as null.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Security providers (the directories users log on against) as a typed DataSet, one
    /// SecurityProvider row each; AdditionalInfo holds the directory's own XML settings.
    /// </summary>
    [Serializable]
    public class SecurityProviderMessage : MessageDataSet
    {
        public SecurityProviderMessage() : base("SecurityProviderMessage")
        {
            Tables.Add(new SecurityProviderDataTable());
        }

        /// <summary>
        /// Chaining to this() first creates the SecurityProvider table, so the diffgram's rows land
        /// in the typed table; an empty diffgram leaves that table with no rows.
        /// </summary>
        protected SecurityProviderMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public SecurityProviderDataTable SecurityProvider
        {
            // The lookup is by name, so the name must match the one given at 1109, or the indexer
            // returns null.
            get { return (SecurityProviderDataTable)Tables["SecurityProvider"]; }
        }

        [Serializable]
        public class SecurityProviderDataTable : MessageDataTable<SecurityProviderRow>
        {
            public SecurityProviderDataTable() : base("SecurityProvider")
            {
                // Column accessors and row properties look these columns up by the same strings,
                // so renaming one needs all three places changed; SecurityProviderId is stored as
                // a string, not a Guid.
                AddColumn("SecurityProviderId", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("IsEnabled", typeof(bool));
                AddColumn("ServiceType", typeof(string));
                AddColumn("FQDN", typeof(string));
                AddColumn("NetBiosName", typeof(string));
                AddColumn("AdditionalInfo", typeof(string));
                AddColumn("ClientId", typeof(Guid));
                AddColumn("AuthorityAudience", typeof(string));
                AddColumn("DirectoryId", typeof(Guid));
            }

            protected SecurityProviderDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn SecurityProviderIdColumn
            {
                get { return Columns["SecurityProviderId"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn IsEnabledColumn
            {
                get { return Columns["IsEnabled"]; }
            }

            public DataColumn ServiceTypeColumn
            {
                get { return Columns["ServiceType"]; }
            }

            public DataColumn FQDNColumn
            {
                get { return Columns["FQDN"]; }
            }

            public DataColumn NetBiosNameColumn
            {
                get { return Columns["NetBiosName"]; }
            }

            public DataColumn AdditionalInfoColumn
            {
                get { return Columns["AdditionalInfo"]; }
            }

            public SecurityProviderRow NewSecurityProviderRow()
            {
                // NewRow builds through NewRowFromBuilder below, so the cast holds; the row stays
                // detached until it is passed to AddSecurityProviderRow.
                return (SecurityProviderRow)NewRow();
            }

            public void AddSecurityProviderRow(SecurityProviderRow row)
            {
                Rows.Add(row);
            }

            public void RemoveSecurityProviderRow(SecurityProviderRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// DataTable calls this for every row it makes, including rows read from XML, which
            /// lets the enumerator and indexer cast each row to SecurityProviderRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SecurityProviderRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Clone and Copy create the new table through this method, so a copy keeps the
                // typed table and its typed rows.
                return new SecurityProviderDataTable();
            }
        }

        public class SecurityProviderRow : MessageDataRow
        {
            internal SecurityProviderRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string SecurityProviderId
            {
                // Get throws StrongTypingException when the cell is DBNull, for example on a new
                // row whose SecurityProviderId was never set.
                get { return Get<string>("SecurityProviderId"); }
                set { this["SecurityProviderId"] = value; }
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            public bool IsEnabled
            {
                // An unset IsEnabled throws on read instead of giving false.
                get { return Get<bool>("IsEnabled"); }
                set { this["IsEnabled"] = value; }
            }

            public string ServiceType
            {
                get { return Get<string>("ServiceType"); }
                set { this["ServiceType"] = value; }
            }

            public string FQDN
            {
                get { return Get<string>("FQDN"); }
                set { this["FQDN"] = value; }
            }

            public string NetBiosName
            {
                get { return Get<string>("NetBiosName"); }
                set { this["NetBiosName"] = value; }
            }

            public string AdditionalInfo
            {
                get { return Get<string>("AdditionalInfo"); }
                set { this["AdditionalInfo"] = value; }
            }

            public Guid? ClientId
            {
                // A DBNull cell is not a Guid, so the as cast turns it into null.
                get { return this["ClientId"] as Guid?; }
                // A null Guid? boxes to null, so the coalesce stores DBNull and a later read gives
                // null again.
                set { this["ClientId"] = (object)value ?? DBNull.Value; }
            }

            public string AuthorityAudience
            {
                get { return this["AuthorityAudience"] as string; }
                set { this["AuthorityAudience"] = (object)value ?? DBNull.Value; }
            }

            public Guid? DirectoryId
            {
                get { return this["DirectoryId"] as Guid?; }
                set { this["DirectoryId"] = (object)value ?? DBNull.Value; }
            }
        }
    }
}
