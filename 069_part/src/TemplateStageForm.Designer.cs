using System.Drawing;
using System.Windows.Forms;
using Qframework.Common.Forms;

/// <summary>
/// The layout of the stage editor (its designer half was not shipped): the controls its code uses.
/// </summary>
public sealed partial class TemplateStageForm
{
    private void InitializeComponent()
    {
        lvwLdapEntries = new ListViewWithClickableGroups { Location = new Point(12, 12), Size = new Size(440, 220), View = View.Details, FullRowSelect = true };
        chName = lvwLdapEntries.Columns.Add("Name", 160);
        chRoleID = lvwLdapEntries.Columns.Add("Role", 140);
        chDomain = lvwLdapEntries.Columns.Add("Domain", 140);
        btnOK = new Button { Text = "OK", Location = new Point(296, 242), DialogResult = DialogResult.OK };
        btnCancel = new Button { Text = "Cancel", Location = new Point(377, 242), DialogResult = DialogResult.Cancel };
        Controls.AddRange(new Control[] { lvwLdapEntries, btnOK, btnCancel });
        AcceptButton = btnOK;
        CancelButton = btnCancel;
        ClientSize = new Size(464, 277);
    }
}
