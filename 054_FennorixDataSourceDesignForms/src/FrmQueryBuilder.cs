/*
 * Builds the text of a SQL SELECT statement from choices made in a modal dialog. On load it lists
 * the database's base tables from INFORMATION_SCHEMA.TABLES. Each check or uncheck of a table
 * reloads the "Table.Column" names of all checked tables into the column list and the three column
 * pickers. The add and remove buttons maintain two condition lists, and GetQuery reads those lists
 * together with the checked tables and columns. The connection settings copied in the constructor
 * are used by both schema queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Qframework.Common.Forms;
using Fennorix.DataSource.Configuration;

namespace Fennorix.DataSource.Design.Forms
{
    /// <summary>
    /// Summary description for FrmQueryBuilder.
    /// </summary>
    public class FrmQueryBuilder : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Taken from the config once, in the constructor, and passed unchanged to every
        /// DBDataSource.ExecuteQuery call.
        /// </summary>
        private string _providerInvarianName;
        private string _connectionString;
        private string _databaseName;
        private ListViewWithClickableGroups lvAllTables;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ListViewWithClickableGroups lvJoins;
        private System.Windows.Forms.Label label3;
        private ListViewWithClickableGroups lvColumns;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.ComboBox cboTable1;
        private System.Windows.Forms.ComboBox cboTable2;
        private System.Windows.Forms.ComboBox cboValue;
        private System.Windows.Forms.ColumnHeader chAllTables;
        private System.Windows.Forms.Button btnAddJoin;
        private System.Windows.Forms.Button btnRemoveJoin;
        private System.Windows.Forms.ColumnHeader chTable1;
        private System.Windows.Forms.ColumnHeader chTable2;
        private System.Windows.Forms.ColumnHeader chValue;
        private System.Windows.Forms.RadioButton rdoAnd;
        private System.Windows.Forms.RadioButton rdoOr;
        private System.Windows.Forms.GroupBox groupBox1;
        private Button btnDelWhere;
        private Button btnAddWhere;
        private ComboBox cmbOperator;
        private ComboBox cmbColumn;
        private ListViewWithClickableGroups lvWheres;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label4;
        private FormHelpProvider formHelpProvider1;

        public FrmQueryBuilder(Fennorix.DataSource.Configuration.DBDataSourceConfig config)
        {
            InitializeComponent();

            this._providerInvarianName = config.ProviderInvariantName;
            this._connectionString = config.ConnectionString;
            this._databaseName = config.Database;
            // Preselects the first resource-supplied entry of both operator pickers, so each add
            // button needs only a column choice to pass its SelectedIndex check.
            this.cboTable2.SelectedIndex = 0;
            this.cmbOperator.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the text only, without running it. For example, with columns A.x and A.y and
        /// table A checked and no conditions, it returns "SELECT A.x,A.y FROM A".
        /// </summary>
        public string GetQuery()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            if (lvColumns.CheckedItems.Count > 0)
            {

                for (int i = 0; i <lvColumns.CheckedItems.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(Add(lvColumns.CheckedItems[i].Text));
                }
            }
            else
            {
                sb.Append("*");
            }
            sb.Append(" FROM ");

            // Checked tables are listed in list order, separated by commas without JOIN syntax.
            // The join rows relate them only as conditions in the WHERE clause.
            for (int i = 0; i < lvAllTables.CheckedItems.Count; i++)
            {

                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append(Add(lvAllTables.CheckedItems[i].Text));
            }

            if (lvJoins.Items.Count > 0)
            {
                sb.Append(" WHERE ");
                for (int i = 0; i < lvJoins.Items.Count; i++)
                {
                    if (i > 0)
                    {
                        // One radio choice sets the connector between all conditions, both join
                        // rows and null-check rows.
                        if (rdoAnd.Checked)
                        {
                            sb.Append(" AND ");
                        }
                        else
                        {
                            sb.Append(" OR ");
                        }
                    }
                    // Subitem 0 is the row's own Text (the left column), subitem 1 is the operator
                    // from cboTable2, and subitem 2 is the value.
                    sb.Append(Add(lvJoins.Items[i].SubItems[0].Text));
                    sb.Append(" ");
                    sb.Append(lvJoins.Items[i].SubItems[1].Text);
                    sb.Append(" ");
                    // A listed column goes through Add like the column; a typed literal is
                    // appended as typed.
                    string value = lvJoins.Items[i].SubItems[2].Text;
                    sb.Append(cboValue.Items.Contains(value) ? Add(value) : value);
                }

                
            }

            if (lvWheres.Items.Count > 0)
            {
                // The null checks follow the joins' conditions, or open the WHERE clause, joined as they are.
                sb.Append(lvJoins.Items.Count > 0 ? (rdoAnd.Checked ? " AND " : " OR ") : " WHERE ");
                for (int i = 0; i < lvWheres.Items.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(rdoAnd.Checked ? " AND " : " OR ");
                    }
                    sb.Append(Add(lvWheres.Items[i].SubItems[0].Text));
                    sb.Append(" ");
                    // These rows carry only a column and an operator, so no value follows.
                    // Trailing whitespace of the operator text is dropped.
                    sb.Append(lvWheres.Items[i].SubItems[1].Text.TrimEnd());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Wraps in brackets each dot-separated part that contains a space, then rejoins the parts.
        /// For example, "Order Details.Unit Price" becomes "[Order Details].[Unit Price]", while
        /// "Orders.Id" is returned as is. Other characters do not trigger bracketing.
        /// </summary>
        private string Add(string s)
        {
            string[] tmp = s.Split('.');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i].Contains(" "))
                {
                    tmp[i] = "[" + tmp[i] + "]";
                }

            }
            return string.Join(".", tmp);
        }

        private void lvAllTables_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // All four column lists are rebuilt from scratch on every check change, so check marks
            // in lvColumns are lost. Rows already in lvJoins and lvWheres are kept.
            cboTable1.Items.Clear();
            lvColumns.Items.Clear();
            cboValue.Items.Clear();
            cmbColumn.Items.Clear();

            if (lvAllTables.CheckedItems.Count > 0)
            {
                // Fetches every column of the whole database on each change and filters it locally
                // per checked table.
                var ds = DBDataSource.ExecuteQuery(_providerInvarianName, _connectionString, _databaseName, "SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION FROM INFORMATION_SCHEMA.COLUMNS order by TABLE_SCHEMA,TABLE_NAME,ORDINAL_POSITION").Tables[0];


                foreach (ListViewItem item in lvAllTables.CheckedItems)
                {
                    // The name is matched against TABLE_NAME alone, with single quotes doubled for
                    // the DataTable filter syntax. Rows are sorted by ORDINAL_POSITION, so columns
                    // keep table order.
                    DataRow[] drs = ds.Select("TABLE_NAME = '" + item.Text.Replace("'", "''") + "'", "ORDINAL_POSITION");
                    foreach (DataRow dr in drs)
                    {
                        // The "Table.Column" form is what Add later splits on '.'.
                        lvColumns.Items.Add(item.Text + "." + dr["COLUMN_NAME"]?.ToString());
                        cboTable1.Items.Add(item.Text + "." + dr["COLUMN_NAME"]?.ToString());
                        cboValue.Items.Add(item.Text + "." + dr["COLUMN_NAME"]?.ToString());
                        cmbColumn.Items.Add(item.Text + "." + dr["COLUMN_NAME"]?.ToString());
                    }
                }
                
            }
        }



        private void btnAddJoin_Click(object sender, EventArgs e)
        {
            // cboValue is editable, so its Text can be a listed column or typed text. GetQuery
            // tells these apart by looking the text up in cboValue.Items.
            if (cboTable1.SelectedIndex > -1 && cboTable2.SelectedIndex > -1 && !string.IsNullOrEmpty(cboValue.Text))
            {
                var item = new ListViewItemWithEvents();
                item.Text = cboTable1.SelectedItem.ToString();
                item.SubItems.Add(cboTable2.SelectedItem.ToString());
                item.SubItems.Add(cboValue.Text);
                lvJoins.Items.Add(item);
            }
        }

        private void btnRemoveJoin_Click(object sender, EventArgs e)
        {
            // Removes every selected join row.
            if (lvJoins.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in lvJoins.SelectedItems)
                {
                    item.Remove();
                }
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the dialog. The caller then reads GetQuery.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FrmQueryBuilder_OnLoad(object sender, EventArgs e)
        {
            
            // Only base tables are listed, so views are excluded. The schema column is fetched but
            // not shown.
            var ds = DBDataSource.ExecuteQuery(_providerInvarianName, _connectionString, _databaseName, "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES where table_type = 'BASE TABLE'").Tables[0];
           
            this.lvAllTables.BeginUpdate();
            
            // An empty filter keeps all rows. The sort argument orders the table names
            // alphabetically before they are added between BeginUpdate and EndUpdate.
            DataRow[] tables = ds.Select(string.Empty, "TABLE_NAME");

            foreach (DataRow dr in tables)
            {
                this.lvAllTables.Items.Add(dr["TABLE_NAME"].ToString());
            }
            
            this.lvAllTables.EndUpdate();
        }

        private void btnAddWhere_Click(object sender, EventArgs e)
        {
            // A null-check row stores only the column and the operator, with no value.
            if (cmbColumn.SelectedIndex > -1 && cmbOperator.SelectedIndex > -1)
            {
                var item = new ListViewItemWithEvents();
                item.Text = cmbColumn.SelectedItem.ToString();
                item.SubItems.Add(cmbOperator.SelectedItem.ToString());
                lvWheres.Items.Add(item);
            }
        }

        private void btnDelWhere_Click(object sender, EventArgs e)
        {
            if (lvWheres.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in lvWheres.SelectedItems)
                {
                    item.Remove();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, positions and the operator entries of cboTable2 and cmbOperator come from the
        /// form's resources. BtnOK is the AcceptButton and BtnCancel the CancelButton, so Enter and
        /// Escape reach their handlers. rdoAnd starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmQueryBuilder));
            this.lvAllTables = new ListViewWithClickableGroups();
            this.chAllTables = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lvJoins = new ListViewWithClickableGroups();
            this.chTable1 = new System.Windows.Forms.ColumnHeader();
            this.chTable2 = new System.Windows.Forms.ColumnHeader();
            this.chValue = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.lvColumns = new ListViewWithClickableGroups();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.cboTable1 = new System.Windows.Forms.ComboBox();
            this.cboTable2 = new System.Windows.Forms.ComboBox();
            this.cboValue = new System.Windows.Forms.ComboBox();
            this.btnAddJoin = new System.Windows.Forms.Button();
            this.btnRemoveJoin = new System.Windows.Forms.Button();
            this.rdoAnd = new System.Windows.Forms.RadioButton();
            this.rdoOr = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDelWhere = new System.Windows.Forms.Button();
            this.btnAddWhere = new System.Windows.Forms.Button();
            this.cmbOperator = new System.Windows.Forms.ComboBox();
            this.cmbColumn = new System.Windows.Forms.ComboBox();
            this.lvWheres = new ListViewWithClickableGroups();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.formHelpProvider1 = new FormHelpProvider();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvAllTables
            // 
            this.lvAllTables.CheckBoxes = true;
            this.lvAllTables.ClickedGroup = null;
            this.lvAllTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAllTables});
            this.lvAllTables.EnabledCheckBoxes = true;
            this.lvAllTables.FullRowSelect = true;
            this.lvAllTables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvAllTables, "lvAllTables");
            this.lvAllTables.Name = "lvAllTables";
            this.lvAllTables.ShowGroups = false;
            this.lvAllTables.UseCompatibleStateImageBehavior = false;
            this.lvAllTables.View = System.Windows.Forms.View.Details;
            this.lvAllTables.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAllTables_ItemChecked);
            // 
            // chAllTables
            // 
            resources.ApplyResources(this.chAllTables, "chAllTables");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lvJoins
            // 
            this.lvJoins.ClickedGroup = null;
            this.lvJoins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTable1,
            this.chTable2,
            this.chValue});
            this.lvJoins.EnabledCheckBoxes = true;
            this.lvJoins.FullRowSelect = true;
            this.lvJoins.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvJoins, "lvJoins");
            this.lvJoins.Name = "lvJoins";
            this.lvJoins.ShowGroups = false;
            this.lvJoins.UseCompatibleStateImageBehavior = false;
            this.lvJoins.View = System.Windows.Forms.View.Details;
            // 
            // chTable1
            // 
            resources.ApplyResources(this.chTable1, "chTable1");
            // 
            // chTable2
            // 
            resources.ApplyResources(this.chTable2, "chTable2");
            // 
            // chValue
            // 
            resources.ApplyResources(this.chValue, "chValue");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lvColumns
            // 
            this.lvColumns.CheckBoxes = true;
            this.lvColumns.ClickedGroup = null;
            this.lvColumns.EnabledCheckBoxes = true;
            this.lvColumns.FullRowSelect = true;
            this.lvColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvColumns, "lvColumns");
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.ShowGroups = false;
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.List;
            // 
            // BtnOK
            // 
            resources.ApplyResources(this.BtnOK, "BtnOK");
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // BtnCancel
            // 
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cboTable1
            // 
            this.cboTable1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable1.FormattingEnabled = true;
            resources.ApplyResources(this.cboTable1, "cboTable1");
            this.cboTable1.Name = "cboTable1";
            // 
            // cboTable2
            // 
            this.cboTable2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable2.FormattingEnabled = true;
            this.cboTable2.Items.AddRange(new object[] {
            resources.GetString("cboTable2.Items"),
            resources.GetString("cboTable2.Items1"),
            resources.GetString("cboTable2.Items2"),
            resources.GetString("cboTable2.Items3"),
            resources.GetString("cboTable2.Items4"),
            resources.GetString("cboTable2.Items5"),
            resources.GetString("cboTable2.Items6")});
            resources.ApplyResources(this.cboTable2, "cboTable2");
            this.cboTable2.Name = "cboTable2";
            // 
            // cboValue
            // 
            this.cboValue.FormattingEnabled = true;
            resources.ApplyResources(this.cboValue, "cboValue");
            this.cboValue.Name = "cboValue";
            // 
            // btnAddJoin
            // 
            resources.ApplyResources(this.btnAddJoin, "btnAddJoin");
            this.btnAddJoin.Name = "btnAddJoin";
            this.btnAddJoin.UseVisualStyleBackColor = true;
            this.btnAddJoin.Click += new System.EventHandler(this.btnAddJoin_Click);
            // 
            // btnRemoveJoin
            // 
            resources.ApplyResources(this.btnRemoveJoin, "btnRemoveJoin");
            this.btnRemoveJoin.Name = "btnRemoveJoin";
            this.btnRemoveJoin.UseVisualStyleBackColor = true;
            this.btnRemoveJoin.Click += new System.EventHandler(this.btnRemoveJoin_Click);
            // 
            // rdoAnd
            // 
            resources.ApplyResources(this.rdoAnd, "rdoAnd");
            this.rdoAnd.Checked = true;
            this.rdoAnd.Name = "rdoAnd";
            this.rdoAnd.TabStop = true;
            this.rdoAnd.UseVisualStyleBackColor = true;
            // 
            // rdoOr
            // 
            resources.ApplyResources(this.rdoOr, "rdoOr");
            this.rdoOr.Name = "rdoOr";
            this.rdoOr.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoAnd);
            this.groupBox1.Controls.Add(this.rdoOr);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnDelWhere
            // 
            resources.ApplyResources(this.btnDelWhere, "btnDelWhere");
            this.btnDelWhere.Name = "btnDelWhere";
            this.btnDelWhere.UseVisualStyleBackColor = true;
            this.btnDelWhere.Click += new System.EventHandler(this.btnDelWhere_Click);
            // 
            // btnAddWhere
            // 
            resources.ApplyResources(this.btnAddWhere, "btnAddWhere");
            this.btnAddWhere.Name = "btnAddWhere";
            this.btnAddWhere.UseVisualStyleBackColor = true;
            this.btnAddWhere.Click += new System.EventHandler(this.btnAddWhere_Click);
            // 
            // cmbOperator
            // 
            this.cmbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOperator.FormattingEnabled = true;
            this.cmbOperator.Items.AddRange(new object[] {
            resources.GetString("cmbOperator.Items"),
            resources.GetString("cmbOperator.Items1")});
            resources.ApplyResources(this.cmbOperator, "cmbOperator");
            this.cmbOperator.Name = "cmbOperator";
            // 
            // cmbColumn
            // 
            this.cmbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn.FormattingEnabled = true;
            resources.ApplyResources(this.cmbColumn, "cmbColumn");
            this.cmbColumn.Name = "cmbColumn";
            // 
            // lvWheres
            // 
            this.lvWheres.ClickedGroup = null;
            this.lvWheres.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvWheres.EnabledCheckBoxes = true;
            this.lvWheres.FullRowSelect = true;
            this.lvWheres.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvWheres, "lvWheres");
            this.lvWheres.Name = "lvWheres";
            this.lvWheres.ShowGroups = false;
            this.lvWheres.UseCompatibleStateImageBehavior = false;
            this.lvWheres.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // formHelpProvider1
            // 
            this.formHelpProvider1.SpecificHelpFilePath = null;
            // 
            // FrmQueryBuilder
            // 
            this.AcceptButton = this.BtnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.BtnCancel;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnDelWhere);
            this.Controls.Add(this.btnAddWhere);
            this.Controls.Add(this.cmbOperator);
            this.Controls.Add(this.cmbColumn);
            this.Controls.Add(this.lvWheres);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnRemoveJoin);
            this.Controls.Add(this.btnAddJoin);
            this.Controls.Add(this.cboValue);
            this.Controls.Add(this.cboTable2);
            this.Controls.Add(this.cboTable1);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.lvColumns);
            this.Controls.Add(this.lvJoins);
            this.Controls.Add(this.lvAllTables);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.formHelpProvider1.SetHelpKeyword(this, "FrmQueryBuilder");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmQueryBuilder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmQueryBuilder_OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
