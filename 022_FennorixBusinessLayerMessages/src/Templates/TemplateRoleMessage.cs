using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The roles of a template as a typed DataSet: one TemplateRole row per role and, under each, the
    /// TemplateRoleMember rows that fill it and the TemplateRoleRestriction rows that limit who may.
    /// </summary>
    [Serializable]
    public class TemplateRoleMessage : MessageDataSet
    {
        public TemplateRoleMessage() : base("TemplateRoleMessage")
        {
            // The tables go in before the relations. TemplateRole.IdColumn and the member and
            // restriction TemplateRoleIdColumn look their tables up by name, and would find none
            // if the relations came first.
            Tables.Add(new TemplateRoleDataTable());
            Tables.Add(new TemplateRoleMemberDataTable());
            Tables.Add(new TemplateRoleRestrictionDataTable());
            // These relation names are the strings passed by GetTemplateRoleMemberRows,
            // GetTemplateRoleRestrictionRows, the TemplateRoleRow properties and the Add...Row
            // overloads. Renaming one here means renaming it there too.
            AddRelation("TemplateRole_TemplateRoleMember", TemplateRole.IdColumn, TemplateRoleMember.TemplateRoleIdColumn);
            AddRelation("TemplateRole_TemplateRoleRestriction", TemplateRole.IdColumn, TemplateRoleRestriction.TemplateRoleIdColumn);
        }

        /// <summary>
        /// Chains to the public constructor so all three typed tables and both relations exist
        /// before ReadSerializedData runs.
        /// </summary>
        protected TemplateRoleMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public TemplateRoleDataTable TemplateRole
        {
            get { return (TemplateRoleDataTable)Tables["TemplateRole"]; }
        }

        public TemplateRoleMemberDataTable TemplateRoleMember
        {
            get { return (TemplateRoleMemberDataTable)Tables["TemplateRoleMember"]; }
        }

        public TemplateRoleRestrictionDataTable TemplateRoleRestriction
        {
            get { return (TemplateRoleRestrictionDataTable)Tables["TemplateRoleRestriction"]; }
        }

        [Serializable]
        public class TemplateRoleDataTable : MessageDataTable<TemplateRoleRow>
        {
            public TemplateRoleDataTable() : base("TemplateRole")
            {
                // These column names are the string keys used by every TemplateRoleRow accessor
                // and by AddTemplateRoleRow.
                AddColumn("Id", typeof(string));
                AddColumn("IsSystem", typeof(bool));
                AddColumn("IsMultiUser", typeof(bool));
                AddColumn("RestrictsMemberSelection", typeof(bool));
                AddColumn("Rule", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("Label", typeof(string));
                // TabOrder is an Int16 column, so values outside -32768 to 32767 cannot be stored.
                AddColumn("TabOrder", typeof(short));
                AddColumn("ToolTip", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected TemplateRoleDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn IdColumn
            {
                get { return Columns["Id"]; }
            }

            public DataColumn IsSystemColumn
            {
                get { return Columns["IsSystem"]; }
            }

            public DataColumn IsMultiUserColumn
            {
                get { return Columns["IsMultiUser"]; }
            }

            public DataColumn RestrictsMemberSelectionColumn
            {
                get { return Columns["RestrictsMemberSelection"]; }
            }

            public DataColumn RuleColumn
            {
                get { return Columns["Rule"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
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

            public TemplateRoleRow NewTemplateRoleRow()
            {
                return (TemplateRoleRow)NewRow();
            }

            public void AddTemplateRoleRow(TemplateRoleRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Adds only the role. Its members and restrictions go in through
            /// AddTemplateRoleMemberRow and AddTemplateRoleRestrictionRow, with this row as the
            /// parent.
            /// </summary>
            public TemplateRoleRow AddTemplateRoleRow(string id, bool isSystem, bool isMultiUser, bool restrictsMemberSelection, string rule, string name, string description, string label, short tabOrder, string toolTip)
            {
                TemplateRoleRow row = NewTemplateRoleRow();
                row["Id"] = id;
                row["IsSystem"] = isSystem;
                row["IsMultiUser"] = isMultiUser;
                row["RestrictsMemberSelection"] = restrictsMemberSelection;
                row["Rule"] = rule;
                row["Name"] = name;
                row["Description"] = description;
                row["Label"] = label;
                row["TabOrder"] = tabOrder;
                row["ToolTip"] = toolTip;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Rows.Remove drops the row outright instead of marking it Deleted, so GetChanges will
            /// not report it.
            /// </summary>
            public void RemoveTemplateRoleRow(TemplateRoleRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every row this table creates, by NewRow or while loading, comes from here.
            /// NewTemplateRoleRow's cast depends on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TemplateRoleRow(builder);
            }

            /// <summary>
            /// DataTable.Clone and Copy call this, so a clone is again a TemplateRoleDataTable with
            /// typed rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new TemplateRoleDataTable();
            }
        }

        public class TemplateRoleRow : MessageDataRow
        {
            internal TemplateRoleRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Id
            {
                get { return Get<string>("Id"); }
                set { this["Id"] = value; }
            }

            public bool IsSystem
            {
                get { return Get<bool>("IsSystem"); }
                set { this["IsSystem"] = value; }
            }

            public bool IsMultiUser
            {
                get { return Get<bool>("IsMultiUser"); }
                set { this["IsMultiUser"] = value; }
            }

            public bool RestrictsMemberSelection
            {
                get { return Get<bool>("RestrictsMemberSelection"); }
                set { this["RestrictsMemberSelection"] = value; }
            }

            public string Rule
            {
                get { return Get<string>("Rule"); }
                set { this["Rule"] = value; }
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

            /// <summary>
            /// Members are matched by their TemplateRoleId against this row's Id. An empty array
            /// comes back, not null, when the role has none.
            /// </summary>
            public TemplateRoleMemberRow[] GetTemplateRoleMemberRows()
            {
                return (TemplateRoleMemberRow[])GetChildRows("TemplateRole_TemplateRoleMember");
            }

            /// <summary>
            /// Matched through TemplateRoleId like the members. Empty when the role has no
            /// restrictions.
            /// </summary>
            public TemplateRoleRestrictionRow[] GetTemplateRoleRestrictionRows()
            {
                return (TemplateRoleRestrictionRow[])GetChildRows("TemplateRole_TemplateRoleRestriction");
            }
        }

        [Serializable]
        public class TemplateRoleMemberDataTable : MessageDataTable<TemplateRoleMemberRow>
        {
            public TemplateRoleMemberDataTable() : base("TemplateRoleMember")
            {
                // TemplateRoleId is the child key of TemplateRole_TemplateRoleMember.
                // AddTemplateRoleMemberRow fills it through SetParentRow and does not take it as a
                // parameter.
                AddColumn("Id", typeof(string));
                AddColumn("Type", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("TemplateRoleId", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected TemplateRoleMemberDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn IdColumn
            {
                get { return Columns["Id"]; }
            }

            public DataColumn TypeColumn
            {
                get { return Columns["Type"]; }
            }

            public DataColumn NameColumn
            {
                get { return Columns["Name"]; }
            }

            public DataColumn DescriptionColumn
            {
                get { return Columns["Description"]; }
            }

            public DataColumn TemplateRoleIdColumn
            {
                get { return Columns["TemplateRoleId"]; }
            }

            public TemplateRoleMemberRow NewTemplateRoleMemberRow()
            {
                return (TemplateRoleMemberRow)NewRow();
            }

            public void AddTemplateRoleMemberRow(TemplateRoleMemberRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// SetParentRow copies the role's Id into TemplateRoleId. The relation exists only once
            /// this table sits in a TemplateRoleMessage, whose constructor creates it. A null
            /// parent leaves the member in no role.
            /// </summary>
            public TemplateRoleMemberRow AddTemplateRoleMemberRow(string id, string type, string name, string description, TemplateRoleRow parentTemplateRoleRow)
            {
                TemplateRoleMemberRow row = NewTemplateRoleMemberRow();
                row["Id"] = id;
                row["Type"] = type;
                row["Name"] = name;
                row["Description"] = description;
                // Linked before Rows.Add, so the member enters the table already under its role.
                row.SetParentRow(parentTemplateRoleRow, ParentRelations["TemplateRole_TemplateRoleMember"]);
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Removed outright, not marked Deleted, so GetChanges will not list it.
            /// </summary>
            public void RemoveTemplateRoleMemberRow(TemplateRoleMemberRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every TemplateRoleMemberRow comes from here. NewTemplateRoleMemberRow's cast depends
            /// on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TemplateRoleMemberRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new TemplateRoleMemberDataTable();
            }
        }

        public class TemplateRoleMemberRow : MessageDataRow
        {
            internal TemplateRoleMemberRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Id
            {
                get { return Get<string>("Id"); }
                set { this["Id"] = value; }
            }

            public string Type
            {
                get { return Get<string>("Type"); }
                set { this["Type"] = value; }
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

            /// <summary>
            /// GetTemplateRoleMemberRows finds this row by this column, so changing it moves the
            /// member to another role.
            /// </summary>
            public string TemplateRoleId
            {
                get { return Get<string>("TemplateRoleId"); }
                set { this["TemplateRoleId"] = value; }
            }

            /// <summary>
            /// Null when no TemplateRole row has the Id held in TemplateRoleId. Setting it writes
            /// the new role's Id into TemplateRoleId, so the role must be a row of this message's
            /// TemplateRole table.
            /// </summary>
            public TemplateRoleRow TemplateRoleRow
            {
                get { return (TemplateRoleRow)GetParentRow("TemplateRole_TemplateRoleMember"); }
                set { SetParentRow(value, Table.ParentRelations["TemplateRole_TemplateRoleMember"]); }
            }
        }

        [Serializable]
        public class TemplateRoleRestrictionDataTable : MessageDataTable<TemplateRoleRestrictionRow>
        {
            public TemplateRoleRestrictionDataTable() : base("TemplateRoleRestriction")
            {
                // There is no Id column. A restriction is tied to its role only through
                // TemplateRoleId, which AddTemplateRoleRestrictionRow fills via SetParentRow.
                AddColumn("SecurityMemberId", typeof(string));
                AddColumn("Rule", typeof(string));
                AddColumn("TemplateRoleId", typeof(string));
            }

            /// <summary>
            /// Adds no columns of its own, unlike the public constructor.
            /// </summary>
            protected TemplateRoleRestrictionDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public DataColumn SecurityMemberIdColumn
            {
                get { return Columns["SecurityMemberId"]; }
            }

            public DataColumn RuleColumn
            {
                get { return Columns["Rule"]; }
            }

            public DataColumn TemplateRoleIdColumn
            {
                get { return Columns["TemplateRoleId"]; }
            }

            public TemplateRoleRestrictionRow NewTemplateRoleRestrictionRow()
            {
                return (TemplateRoleRestrictionRow)NewRow();
            }

            public void AddTemplateRoleRestrictionRow(TemplateRoleRestrictionRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// As with AddTemplateRoleMemberRow, the role's Id is copied into TemplateRoleId. The
            /// relation comes only from TemplateRoleMessage's constructor, and a null parent leaves
            /// the restriction unlinked.
            /// </summary>
            public TemplateRoleRestrictionRow AddTemplateRoleRestrictionRow(string securityMemberId, string rule, TemplateRoleRow parentTemplateRoleRow)
            {
                TemplateRoleRestrictionRow row = NewTemplateRoleRestrictionRow();
                row["SecurityMemberId"] = securityMemberId;
                row["Rule"] = rule;
                // Linked before Rows.Add, so the restriction enters the table already under its
                // role.
                row.SetParentRow(parentTemplateRoleRow, ParentRelations["TemplateRole_TemplateRoleRestriction"]);
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Removed outright, not marked Deleted, so GetChanges will not list it.
            /// </summary>
            public void RemoveTemplateRoleRestrictionRow(TemplateRoleRestrictionRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Every TemplateRoleRestrictionRow comes from here. NewTemplateRoleRestrictionRow's
            /// cast depends on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TemplateRoleRestrictionRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new TemplateRoleRestrictionDataTable();
            }
        }

        public class TemplateRoleRestrictionRow : MessageDataRow
        {
            internal TemplateRoleRestrictionRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string SecurityMemberId
            {
                get { return Get<string>("SecurityMemberId"); }
                set { this["SecurityMemberId"] = value; }
            }

            public string Rule
            {
                get { return Get<string>("Rule"); }
                set { this["Rule"] = value; }
            }

            public string TemplateRoleId
            {
                get { return Get<string>("TemplateRoleId"); }
                set { this["TemplateRoleId"] = value; }
            }

            /// <summary>
            /// Null when no TemplateRole row matches TemplateRoleId. Setting it copies the role's
            /// Id into TemplateRoleId.
            /// </summary>
            public TemplateRoleRow TemplateRoleRow
            {
                get { return (TemplateRoleRow)GetParentRow("TemplateRole_TemplateRoleRestriction"); }
                set { SetParentRow(value, Table.ParentRelations["TemplateRole_TemplateRoleRestriction"]); }
            }
        }
    }
}
