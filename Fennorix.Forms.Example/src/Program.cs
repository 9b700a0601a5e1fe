// An example of the libraries' dialogs, which no program of the build opens: 054's connection dialog,
// its query builder and the result viewer over a database, then 041's security member selector
// against the back-end host.
using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Fennorix.Client.SecurityServices;
using Fennorix.DataSource.Design;
using Fennorix.DataSource.Design.Forms;
using Welsato.Common.Forms;

namespace Fennorix.Forms.Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();

            // Query... on the connection dialog builds a query; OK shows its rows.
            ConnectionStringSettings database = ConfigurationManager.ConnectionStrings["fennorix"];
            using (var connection = new FrmDBConnection(true) { Provider = database.ProviderName, ConnectionString = database.ConnectionString })
            {
                if (connection.ShowDialog() == DialogResult.OK && connection.Query != null)
                {
                    DataTable rows = DBDataSource.ExecuteQuery(connection.Provider, connection.ConnectionString, connection.DataBase, connection.Query).Tables[0];
                    using (var viewer = new FrmResultViewer(rows))
                        viewer.ShowDialog();
                }
            }

            // The selector reaches the host through the session of the logon dialog.
            if (SessionActions.LogOnUser("BPA"))
            {
                using (var selector = new FrmSecurityMemberSelector(new BackendActions(), true))
                    selector.ShowDialog();
                SessionActions.LogOffUser();
            }
        }
    }
}
