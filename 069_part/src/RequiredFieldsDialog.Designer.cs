using System.Drawing;
using System.Windows.Forms;
using Qframework.Common.Forms;

/// <summary>
/// The layout of the text dialog (its designer half was not shipped): the controls its code uses.
/// </summary>
public sealed partial class RequiredFieldsDialog
{
    private void InitializeComponent()
    {
        txtText = new TextArea { Location = new Point(12, 12), Size = new Size(360, 110) };
        btnOK = new Button { Text = "OK", Location = new Point(216, 132), DialogResult = DialogResult.OK };
        btnCancel = new Button { Text = "Cancel", Location = new Point(297, 132), DialogResult = DialogResult.Cancel };
        Controls.AddRange(new Control[] { txtText, btnOK, btnCancel });
        AcceptButton = btnOK;
        CancelButton = btnCancel;
        ClientSize = new Size(384, 167);
        FormBorderStyle = FormBorderStyle.FixedDialog;
    }
}
