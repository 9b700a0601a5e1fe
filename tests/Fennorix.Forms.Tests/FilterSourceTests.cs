using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common.Forms;
using Xunit;

namespace Fennorix.Forms.Tests
{
    public class FilterSourceTests
    {
        [Fact]
        public void TableSourceMatchesWithoutAccentsUnlessAskedTo()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("City");
            table.Rows.Add("José Pérez", "Málaga");
            table.Rows.Add("Jose Perez", "Madrid");
            table.Rows.Add("Ana", "Malaga");
            var source = new DataTableFilterSource(table, row => new ListViewItem((string)row["Name"]));
            // An empty City filter matches every row. By default "jose perez" matches with or
            // without accents, and Ana matches neither way.
            var filter = new Dictionary<string, string> { { "Name", "jose perez" }, { "City", "" } };

            Assert.Equal(new[] { "José Pérez", "Jose Perez" }, source.GetFilteredItems(filter).Cast<ListViewItem>().Select(item => item.Text));

            // When accents count, the lowercase filter still matches "Jose Perez", so case is
            // ignored either way.
            source.AccentSensitive = true;
            Assert.Equal(new[] { "Jose Perez" }, source.GetFilteredItems(filter).Cast<ListViewItem>().Select(item => item.Text));
        }
    }
}
