using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qframework.Common.Forms.WizardUtilities;

/// <summary>
/// The layout of the express setup: a title over the wizard and its five pages. The texts are
/// neutral tokens, as the setup's own strings are hidden.
/// </summary>
public sealed partial class SetupForm
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
        this.titleLabel = new Label { Dock = DockStyle.Top, Height = 40, Text = "#titleLabel", Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Padding = new Padding(12, 10, 0, 0) };
        this.wizard = new Wizard { Dock = DockStyle.Fill };

        this.welcomePage = new WizardPage();
        this.welcomeInfoContainer = new InfoContainer { PageTitle = "#welcomePage" };
        this.welcomeLabel = new Label { Location = new Point(12, 40), Size = new Size(360, 40), Text = "#welcomeLabel" };
        this.descriptionLabel = new Label { Location = new Point(12, 90), Size = new Size(360, 120), Text = "#descriptionLabel" };
        this.pictureBox1 = NewPicture();
        this.welcomeInfoContainer.Controls.AddRange(new Control[] { this.welcomeLabel, this.descriptionLabel });
        this.welcomePage.Controls.AddRange(new Control[] { this.welcomeInfoContainer, this.pictureBox1 });

        this.licensePage = new WizardPage();
        this.licenseInfoContainer = new InfoContainer { PageTitle = "#licensePage" };
        this.licenseTextBox = new RichTextBox { Location = new Point(12, 40), Size = new Size(360, 170), ReadOnly = true, Text = "#licenseTextBox" };
        this.acceptCheckBox = new CheckBox { Location = new Point(12, 218), Size = new Size(360, 24), Text = "#acceptCheckBox" };
        this.pictureBox2 = NewPicture();
        this.licenseInfoContainer.Controls.AddRange(new Control[] { this.licenseTextBox, this.acceptCheckBox });
        this.licensePage.Controls.AddRange(new Control[] { this.licenseInfoContainer, this.pictureBox2 });

        this.settingsPage = new WizardPage();
        this.settingsInfoContainer = new InfoContainer { PageTitle = "#settingsPage" };
        this.settingsLabel = new Label { Location = new Point(12, 40), Size = new Size(120, 20), Text = "#settingsLabel" };
        this.settingsTextBox = new TextBox { Location = new Point(140, 38), Size = new Size(232, 20) };
        this.settingsDescriptionTextBox = new RichTextBox { Location = new Point(12, 66), Size = new Size(360, 70), ReadOnly = true, Text = "#settingsDescriptionTextBox" };
        this.firstOptionCheckBox = new CheckBox { Location = new Point(12, 146), Size = new Size(24, 24), Checked = true };
        this.firstOptionLabel = new Label { Location = new Point(40, 150), Size = new Size(330, 20), Text = "#firstOptionLabel" };
        this.secondOptionCheckBox = new CheckBox { Location = new Point(12, 176), Size = new Size(24, 24), Checked = true };
        this.secondOptionLabel = new Label { Location = new Point(40, 180), Size = new Size(330, 20), Text = "#secondOptionLabel" };
        this.pictureBox3 = NewPicture();
        this.settingsInfoContainer.Controls.AddRange(new Control[] { this.settingsLabel, this.settingsTextBox, this.settingsDescriptionTextBox, this.firstOptionCheckBox, this.firstOptionLabel, this.secondOptionCheckBox, this.secondOptionLabel });
        this.settingsPage.Controls.AddRange(new Control[] { this.settingsInfoContainer, this.pictureBox3 });

        this.progressPage = new WizardPage();
        this.progressInfoContainer = new InfoContainer { PageTitle = "#progressPage" };
        this.progressLabel = new Label { Location = new Point(12, 40), Size = new Size(360, 20), Text = "#progressLabel" };
        this.progressBar = new ProgressBar { Location = new Point(12, 66), Size = new Size(360, 20) };
        this.pictureBox4 = NewPicture();
        this.progressInfoContainer.Controls.AddRange(new Control[] { this.progressLabel, this.progressBar });
        this.progressPage.Controls.AddRange(new Control[] { this.progressInfoContainer, this.pictureBox4 });

        this.finishPage = new WizardPage { IsFinishPage = true };
        this.finishInfoContainer = new InfoContainer { PageTitle = "#finishPage" };
        this.finishTextBox = new RichTextBox { Location = new Point(12, 40), Size = new Size(360, 200), ReadOnly = true };
        this.pictureBox5 = NewPicture();
        this.finishInfoContainer.Controls.Add(this.finishTextBox);
        this.finishPage.Controls.AddRange(new Control[] { this.finishInfoContainer, this.pictureBox5 });

        this.wizard.Pages.AddRange(new[] { this.welcomePage, this.licensePage, this.settingsPage, this.progressPage, this.finishPage });
        this.wizard.PageChanged += new System.EventHandler(this.wizard_PageChanged);
        this.acceptCheckBox.CheckedChanged += new System.EventHandler(this.acceptCheckBox_CheckedChanged);
        this.settingsTextBox.TextChanged += new System.EventHandler(this.settingsTextBox_TextChanged);
        this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
        this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
        this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);

        this.ClientSize = new Size(520, 380);
        this.Controls.Add(this.wizard);
        this.Controls.Add(this.titleLabel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "#SetupForm";
    }

    private static PictureBox NewPicture()
    {
        return new PictureBox { Dock = DockStyle.Left, Width = 110, BackColor = SystemColors.ControlDark };
    }
}
