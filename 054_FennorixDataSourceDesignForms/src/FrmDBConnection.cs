using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fennorix.DataSource.Configuration;
using Qframework.Common.Forms;

namespace Fennorix.DataSource.Design.Forms
{
    /// <summary>
    /// Asks for a database connection: an ADO.NET provider registered on this machine, a connection
    /// string and the database. OK opens the connection first, and keeps the dialog open with the
    /// error when it fails. With the query builder shown, Query builds a query on that connection.
    /// </summary>
    public class FrmDBConnection : Form
    {
        private readonly ComboBox cboProvider = new ComboBox { Location = new Point(130, 12), Size = new Size(330, 21) };
        private readonly TextBox txtConnectionString = new TextBox { Location = new Point(130, 40), Size = new Size(330, 20) };
        private readonly TextBox txtDataBase = new TextBox { Location = new Point(130, 68), Size = new Size(330, 20) };
        private readonly Button btnQuery = new Button { Location = new Point(12, 100), Size = new Size(90, 23), Text = "Query..." };
        private readonly Button btnOK = new Button { Location = new Point(304, 100), Size = new Size(75, 23), Text = "OK" };
        private readonly Button btnCancel = new Button { Location = new Point(385, 100), Size = new Size(75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel };

        public FrmDBConnection(bool showQueryBuilder)
        {
            ClientSize = new Size(472, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // Enter runs OK's click handler, which tests the connection. OK has no DialogResult of
            // its own, so the dialog closes only when the connection succeeds.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnQuery.Visible = showQueryBuilder;
            Controls.AddRange(new Control[]
            {
                new Label { Location = new Point(12, 15), Size = new Size(115, 20), Text = "Provider" }, cboProvider,
                new Label { Location = new Point(12, 43), Size = new Size(115, 20), Text = "Connection string" }, txtConnectionString,
                new Label { Location = new Point(12, 71), Size = new Size(115, 20), Text = "Database" }, txtDataBase,
                btnQuery, btnOK, btnCancel
            });
            // Lists the invariant names of providers registered on this machine. The box also
            // accepts a typed name, and GetFactory later checks it.
            cboProvider.Items.AddRange(DbProviderFactories.GetFactoryClasses().Rows.Cast<DataRow>().Select(row => (object)row["InvariantName"].ToString()).ToArray());
            btnOK.Click += (sender, e) => Accept();
            btnQuery.Click += (sender, e) => BuildQuery();
        }

        public string Provider
        {
            get { return cboProvider.Text; }
            set { cboProvider.Text = value; }
        }

        public string ConnectionString
        {
            get { return txtConnectionString.Text; }
            set { txtConnectionString.Text = value; }
        }

        public string DataBase
        {
            get { return txtDataBase.Text; }
            set { txtDataBase.Text = value; }
        }

        /// <summary>
        /// The query built with the query builder; null until one is.
        /// </summary>
        public string Query { get; private set; }

        private bool CanConnect()
        {
            try
            {
                // An unknown or empty provider name throws here and is reported like a failed
                // connection.
                using (DbConnection connection = DbProviderFactories.GetFactory(Provider).CreateConnection())
                {
                    connection.ConnectionString = ConnectionString;
                    connection.Open();
                    // The database is switched only when one is given and differs from the one the
                    // connection string opened; a failed switch also keeps the dialog open.
                    if (!string.IsNullOrEmpty(DataBase) && connection.Database != DataBase)
                        connection.ChangeDatabase(DataBase);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowWarning(ex.Message);
                return false;
            }
        }

        private void Accept()
        {
            if (CanConnect())
                DialogResult = DialogResult.OK;
        }

        private void BuildQuery()
        {
            // The query builder opens only on a connection that works, and is given the same
            // provider, connection string and database.
            if (!CanConnect())
                return;
            using (var builder = new FrmQueryBuilder(new DBDataSourceConfig { ProviderInvariantName = Provider, ConnectionString = ConnectionString, Database = DataBase }))
            {
                // If the builder is cancelled, any earlier query is kept.
                if (builder.ShowDialog(this) == DialogResult.OK)
                    Query = builder.GetQuery();
            }
        }
    }
}
