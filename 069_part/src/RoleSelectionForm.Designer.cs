using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The layout of the role selection (its designer half was not shipped): the roles and the directory groups, each
/// in a tab.
/// </summary>
public sealed partial class RoleSelectionForm
{
    private void InitializeComponent()
    {
        lvwVia = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        chRolename = lvwVia.Columns.Add("Role", 200);
        columnHeader1 = lvwVia.Columns.Add("Description", 200);
        lvwAd = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        columnHeader2 = lvwAd.Columns.Add("Group", 400);
        pgViaRoles = new TabPage("Roles");
        pgViaRoles.Controls.Add(lvwVia);
        pgAdGroups = new TabPage("Groups");
        pgAdGroups.Controls.Add(lvwAd);
        tabPages = new TabControl { Location = new Point(12, 12), Size = new Size(440, 260) };
        tabPages.TabPages.AddRange(new[] { pgViaRoles, pgAdGroups });
        btnCancel = new Button { Text = "Cancel", Location = new Point(377, 282), DialogResult = DialogResult.Cancel };
        Controls.AddRange(new Control[] { tabPages, btnCancel });
        CancelButton = btnCancel;
        ClientSize = new Size(464, 317);
    }
}
