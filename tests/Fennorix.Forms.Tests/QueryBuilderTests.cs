/*
 * Drives FrmQueryBuilder through its private controls, which it finds by reflection, to join two
 * tables with one column condition and one literal condition. It then checks the SQL text the form
 * builds and runs that SQL against the configured fennorix database.
 */
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fennorix.DataSource.Configuration;
using Fennorix.DataSource.Design;
using Fennorix.DataSource.Design.Forms;
using Xunit;

namespace Fennorix.Forms.Tests
{
    public class QueryBuilderTests
    {
        private static T Control<T>(Form form, string name)
        {
            // GetField returns null for an unknown field name, so a misspelled control name ends
            // in a NullReferenceException rather than an assertion failure.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void QueryOverTwoJoinedTablesRunsOnTheDatabase()
        {
            ConnectionStringSettings database = ConfigurationManager.ConnectionStrings["fennorix"];
            var config = new DBDataSourceConfig { ProviderInvariantName = database.ProviderName, ConnectionString = database.ConnectionString, Database = "fennorix" };
            using (var builder = new FrmQueryBuilder(config))
            {
                builder.Show();
                ListView tables = Control<ListView>(builder, "lvAllTables");
                // The columns list is searched only after both tables are checked. Single fails if
                // a name appears more than once or not at all.
                foreach (string table in new[] { "app_user", "tenant" })
                    tables.Items.Cast<ListViewItem>().Single(item => item.Text == table).Checked = true;
                ListView columns = Control<ListView>(builder, "lvColumns");
                foreach (string column in new[] { "app_user.login_name", "tenant.name" })
                    columns.Items.Cast<ListViewItem>().Single(item => item.Text == column).Checked = true;
                // The operator box is not set for this first condition, and the expected query
                // shows = for it.
                Control<ComboBox>(builder, "cboTable1").SelectedItem = "app_user.tenant_id";
                Control<ComboBox>(builder, "cboValue").Text = "tenant.id";
                Control<Button>(builder, "btnAddJoin").PerformClick();
                // A typed literal with a space is kept as typed, not bracketed like a column name.
                Control<ComboBox>(builder, "cboTable1").SelectedItem = "tenant.name";
                Control<ComboBox>(builder, "cboTable2").SelectedItem = "<>";
                Control<ComboBox>(builder, "cboValue").Text = "'No such tenant'";
                Control<Button>(builder, "btnAddJoin").PerformClick();

                string query = builder.GetQuery();
                // The columns, the tables and the two conditions appear in the order they were
                // checked or added, with the conditions joined by AND.
                Assert.Equal("SELECT app_user.login_name,tenant.name FROM app_user,tenant WHERE app_user.tenant_id = tenant.id AND tenant.name <> 'No such tenant'", query);
                // Other tests add users to the same database, so the administrator's row is looked for among all.
                DataTable result = DBDataSource.ExecuteQuery(config.ProviderInvariantName, config.ConnectionString, config.Database, query).Tables[0];
                Assert.Contains(new object[] { "administrator", "Default" }, result.Rows.Cast<DataRow>().Select(row => row.ItemArray));
            }
        }
    }
}
