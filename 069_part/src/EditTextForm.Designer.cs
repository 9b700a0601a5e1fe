using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The layout of the name and description editor (its designer half was not shipped): the controls its code uses.
/// </summary>
public sealed partial class EditTextForm
{
    private void InitializeComponent()
    {
        txtName = new TextBox { Location = new Point(12, 12), Width = 360 };
        txtDescription = new TextBox { Location = new Point(12, 42), Size = new Size(360, 80), Multiline = true };
        btnOK = new Button { Text = "OK", Location = new Point(216, 132), DialogResult = DialogResult.OK };
        btnCancel = new Button { Text = "Cancel", Location = new Point(297, 132), DialogResult = DialogResult.Cancel };
        Controls.AddRange(new Control[] { txtName, txtDescription, btnOK, btnCancel });
        AcceptButton = btnOK;
        CancelButton = btnCancel;
        ClientSize = new Size(384, 167);
        FormBorderStyle = FormBorderStyle.FixedDialog;
    }
}
