using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Security members (users, groups, nodes and work queues) as a typed DataSet, one SecurityMember
    /// row each.
    /// </summary>
    [Serializable]
    public class SecurityMemberMessage : MessageDataSet
    {
        public SecurityMemberMessage() : base("SecurityMemberMessage")
        {
            Tables.Add(new SecurityMemberDataTable());
        }

        /// <summary>
        /// this() runs first, so the SecurityMember table exists before ReadSerializedData(info)
        /// fills it.
        /// </summary>
        protected SecurityMemberMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public SecurityMemberDataTable SecurityMember
        {
            // Must match base("SecurityMember") below; with any other name, Tables[...] returns
            // null.
            get { return (SecurityMemberDataTable)Tables["SecurityMember"]; }
        }

        [Serializable]
        public class SecurityMemberDataTable : MessageDataTable<SecurityMemberRow>
        {
            public SecurityMemberDataTable() : base("SecurityMember")
            {
                // The column accessors and row properties use these names as keys, so rename all
                // of them together.
                AddColumn("MemberId", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("Email", typeof(string));
                AddColumn("LdapPath", typeof(string));
                AddColumn("Enabled", typeof(bool));
                AddColumn("IsGroup", typeof(bool));
                AddColumn("IsNode", typeof(bool));
                AddColumn("IsWorkQueue", typeof(bool));
            }

            protected SecurityMemberDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Each accessor looks the column up by name on every call.
            /// </summary>
            public DataColumn MemberIdColumn
            {
                get { return Columns["MemberId"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataColumn EmailColumn
            {
                get { return Columns["Email"]; }
            }

            public DataColumn LdapPathColumn
            {
                get { return Columns["LdapPath"]; }
            }

            public DataColumn EnabledColumn
            {
                get { return Columns["Enabled"]; }
            }

            public DataColumn IsGroupColumn
            {
                get { return Columns["IsGroup"]; }
            }

            public DataColumn IsNodeColumn
            {
                get { return Columns["IsNode"]; }
            }

            public DataColumn IsWorkQueueColumn
            {
                get { return Columns["IsWorkQueue"]; }
            }

            public SecurityMemberRow NewSecurityMemberRow()
            {
                // NewRowFromBuilder makes NewRow return a SecurityMemberRow. The row is detached
                // until AddSecurityMemberRow.
                return (SecurityMemberRow)NewRow();
            }

            public void AddSecurityMemberRow(SecurityMemberRow row)
            {
                // Rows.Add throws if the row is already in this table or another one.
                Rows.Add(row);
            }

            public void RemoveSecurityMemberRow(SecurityMemberRow row)
            {
                // Rows.Remove drops the row outright instead of marking it Deleted, so no deletion
                // is left among the changes.
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SecurityMemberRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Clone and Copy build the new table through this, so they keep the typed class.
                return new SecurityMemberDataTable();
            }
        }

        public class SecurityMemberRow : MessageDataRow
        {
            internal SecurityMemberRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string MemberId
            {
                get { return Get<string>("MemberId"); }
                set { this["MemberId"] = value; }
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            /// <summary>
            /// Empty for a member stored without a description.
            /// </summary>
            public string Description
            {
                // Only Description and Email map DBNull to empty here. The other string properties
                // read through Get with no null check.
                get { return IsNull("Description") ? string.Empty : Get<string>("Description"); }
                set { this["Description"] = value; }
            }

            /// <summary>
            /// Empty for a member without an e-mail (a group, a node, a user given none).
            /// </summary>
            public string Email
            {
                get { return IsNull("Email") ? string.Empty : Get<string>("Email"); }
                set { this["Email"] = value; }
            }

            public string LdapPath
            {
                get { return Get<string>("LdapPath"); }
                set { this["LdapPath"] = value; }
            }

            public bool Enabled
            {
                get { return Get<bool>("Enabled"); }
                set { this["Enabled"] = value; }
            }

            public bool IsGroup
            {
                get { return Get<bool>("IsGroup"); }
                set { this["IsGroup"] = value; }
            }

            public bool IsNode
            {
                get { return Get<bool>("IsNode"); }
                set { this["IsNode"] = value; }
            }

            public bool IsWorkQueue
            {
                get { return Get<bool>("IsWorkQueue"); }
                set { this["IsWorkQueue"] = value; }
            }
        }
    }
}
