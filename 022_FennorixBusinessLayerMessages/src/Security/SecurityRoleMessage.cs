using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Security roles as a typed DataSet: one Role row per role and, under each, the SecurityOperations
    /// rows that grant or refuse it operations on packages, tools or nodes.
    /// </summary>
    [Serializable]
    public class SecurityRoleMessage : MessageDataSet
    {
        public SecurityRoleMessage() : base("SecurityRoleMessage")
        {
            // Both tables must be added before AddRelation. The Role and SecurityOperations
            // properties look the tables up by name and would return null any earlier.
            Tables.Add(new RoleDataTable());
            Tables.Add(new SecurityOperationsDataTable());
            // GetSecurityOperationsRows and the RoleRow property both use this relation name, so
            // rename it everywhere at once.
            AddRelation("Role_SecurityOperations", Role.RoleIdColumn, SecurityOperations.RoleIdColumn);
        }

        protected SecurityRoleMessage(SerializationInfo info, StreamingContext context) : this()
        {
            // this() builds both tables and the relation before ReadSerializedData(info) runs.
            ReadSerializedData(info);
        }

        public RoleDataTable Role
        {
            // The name must match base("Role"); with any other name the lookup returns null.
            get { return (RoleDataTable)Tables["Role"]; }
        }

        public SecurityOperationsDataTable SecurityOperations
        {
            get { return (SecurityOperationsDataTable)Tables["SecurityOperations"]; }
        }

        [Serializable]
        public class RoleDataTable : MessageDataTable<RoleRow>
        {
            public RoleDataTable() : base("Role")
            {
                // RoleId is the parent key of Role_SecurityOperations. The child table's RoleId
                // column must keep the same type, or the relation cannot be built.
                AddColumn("RoleId", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("IsEnabled", typeof(bool));
                AddColumn("Type", typeof(string));
            }

            protected RoleDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn RoleIdColumn
            {
                get { return Columns["RoleId"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataColumn IsEnabledColumn
            {
                get { return Columns["IsEnabled"]; }
            }

            public DataColumn TypeColumn
            {
                get { return Columns["Type"]; }
            }

            public RoleRow NewRoleRow()
            {
                // NewRowFromBuilder makes this cast hold. The row is detached until AddRoleRow.
                return (RoleRow)NewRow();
            }

            public void AddRoleRow(RoleRow row)
            {
                Rows.Add(row);
            }

            public void RemoveRoleRow(RoleRow row)
            {
                // Remove drops the row at once rather than marking it Deleted.
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RoleRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new RoleDataTable();
            }
        }

        public class RoleRow : MessageDataRow
        {
            internal RoleRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string RoleId
            {
                get { return Get<string>("RoleId"); }
                set { this["RoleId"] = value; }
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            /// <summary>
            /// Empty for a role stored without a description.
            /// </summary>
            public string Description
            {
                get { return IsNull("Description") ? string.Empty : Get<string>("Description"); }
                set { this["Description"] = value; }
            }

            public bool IsEnabled
            {
                get { return Get<bool>("IsEnabled"); }
                set { this["IsEnabled"] = value; }
            }

            public string Type
            {
                get { return Get<string>("Type"); }
                set { this["Type"] = value; }
            }

            public SecurityOperationsRow[] GetSecurityOperationsRows()
            {
                // Follows Role_SecurityOperations on RoleId. A role with no operations gives an
                // empty array.
                return (SecurityOperationsRow[])GetChildRows("Role_SecurityOperations");
            }
        }

        [Serializable]
        public class SecurityOperationsDataTable : MessageDataTable<SecurityOperationsRow>
        {
            public SecurityOperationsDataTable() : base("SecurityOperations")
            {
                AddColumn("RoleId", typeof(string));
                AddColumn("ItemId", typeof(string));
                AddColumn("Operation", typeof(string));
                // Stored as ushort, so an access level runs from 0 to 65535.
                AddColumn("AccessLevel", typeof(ushort));
                AddColumn("ApplyInheritance", typeof(bool));
            }

            protected SecurityOperationsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn RoleIdColumn
            {
                get { return Columns["RoleId"]; }
            }

            public DataColumn ItemIdColumn
            {
                get { return Columns["ItemId"]; }
            }

            public DataColumn OperationColumn
            {
                get { return Columns["Operation"]; }
            }

            public DataColumn AccessLevelColumn
            {
                get { return Columns["AccessLevel"]; }
            }

            public DataColumn ApplyInheritanceColumn
            {
                get { return Columns["ApplyInheritance"]; }
            }

            public SecurityOperationsRow NewSecurityOperationsRow()
            {
                return (SecurityOperationsRow)NewRow();
            }

            public void AddSecurityOperationsRow(SecurityOperationsRow row)
            {
                Rows.Add(row);
            }

            public void RemoveSecurityOperationsRow(SecurityOperationsRow row)
            {
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SecurityOperationsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Clone and Copy go through this, so they keep the typed table.
                return new SecurityOperationsDataTable();
            }
        }

        public class SecurityOperationsRow : MessageDataRow
        {
            internal SecurityOperationsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string RoleId
            {
                get { return Get<string>("RoleId"); }
                set { this["RoleId"] = value; }
            }

            public string ItemId
            {
                get { return Get<string>("ItemId"); }
                set { this["ItemId"] = value; }
            }

            public string Operation
            {
                get { return Get<string>("Operation"); }
                set { this["Operation"] = value; }
            }

            public ushort AccessLevel
            {
                get { return Get<ushort>("AccessLevel"); }
                set { this["AccessLevel"] = value; }
            }

            public bool ApplyInheritance
            {
                get { return Get<bool>("ApplyInheritance"); }
                set { this["ApplyInheritance"] = value; }
            }

            public RoleRow RoleRow
            {
                // Null when no Role row has this RoleId.
                get { return (RoleRow)GetParentRow("Role_SecurityOperations"); }
                // SetParentRow copies the parent's RoleId into this row's RoleId.
                set { SetParentRow(value, Table.ParentRelations["Role_SecurityOperations"]); }
            }
        }
    }
}
