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
    public class QueryBuilderNullCheckTests
    {
        /// <summary>
        /// Reads private controls by field name; renaming one in the form breaks these tests.
        /// </summary>
        private static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// The null checks (column and operator index: 0 IS NULL, 1 IS NOT NULL) stand after the one WHERE,
        /// joined to the join's condition and to each other by the dialog's And/Or choice.
        /// </summary>
        [Theory]
        [InlineData(false, false, new[] { "app_user.password_hash:1" },
            "SELECT app_user.login_name FROM app_user WHERE app_user.password_hash IS NOT NULL")]
        [InlineData(false, true, new[] { "app_user.email:0", "app_user.password_hash:1" },
            "SELECT app_user.login_name FROM app_user WHERE app_user.email IS NULL OR app_user.password_hash IS NOT NULL")]
        [InlineData(true, false, new[] { "app_user.password_hash:1" },
            "SELECT app_user.login_name FROM app_user,tenant WHERE app_user.tenant_id = tenant.id AND app_user.password_hash IS NOT NULL")]
        [InlineData(true, true, new[] { "app_user.email:0", "app_user.password_hash:1" },
            "SELECT app_user.login_name FROM app_user,tenant WHERE app_user.tenant_id = tenant.id OR app_user.email IS NULL OR app_user.password_hash IS NOT NULL")]
        public void NullChecksFollowOneWhereJoinedByTheChoice(bool join, bool or, string[] nullChecks, string expected)
        {
            // Needs a connection string named "fennorix" in the test configuration, pointing at a
            // database that holds the administrator.
            ConnectionStringSettings database = ConfigurationManager.ConnectionStrings["fennorix"];
            var config = new DBDataSourceConfig { ProviderInvariantName = database.ProviderName, ConnectionString = database.ConnectionString, Database = "fennorix" };
            using (var builder = new FrmQueryBuilder(config))
            {
                builder.Show();
                ListView tables = Control<ListView>(builder, "lvAllTables");
                // Single fails the test here if a table or column is missing from the form's
                // lists.
                foreach (string table in join ? new[] { "app_user", "tenant" } : new[] { "app_user" })
                    tables.Items.Cast<ListViewItem>().Single(item => item.Text == table).Checked = true;
                Control<ListView>(builder, "lvColumns").Items.Cast<ListViewItem>().Single(item => item.Text == "app_user.login_name").Checked = true;
                if (join)
                {
                    Control<ComboBox>(builder, "cboTable1").SelectedItem = "app_user.tenant_id";
                    Control<ComboBox>(builder, "cboValue").Text = "tenant.id";
                    Control<Button>(builder, "btnAddJoin").PerformClick();
                }
                foreach (string check in nullChecks)
                {
                    // "app_user.email:0" gives the column "app_user.email" and operator index 0,
                    // which is IS NULL.
                    Control<ComboBox>(builder, "cmbColumn").SelectedItem = check.Split(':')[0];
                    Control<ComboBox>(builder, "cmbOperator").SelectedIndex = int.Parse(check.Split(':')[1]);
                    Control<Button>(builder, "btnAddWhere").PerformClick();
                }
                // And/Or is chosen after every check is added, yet the expected query uses it at
                // every joint. The choice therefore applies when GetQuery builds the text.
                Control<RadioButton>(builder, or ? "rdoOr" : "rdoAnd").Checked = true;

                string query = builder.GetQuery();
                Assert.Equal(expected, query);
                // Each expected query must also run and still return the administrator's row.
                DataTable result = DBDataSource.ExecuteQuery(config.ProviderInvariantName, config.ConnectionString, config.Database, query).Tables[0];
                Assert.Contains("administrator", result.Rows.Cast<DataRow>().Select(row => row[0]));
            }
        }
    }
}
