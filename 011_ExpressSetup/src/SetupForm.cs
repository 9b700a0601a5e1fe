/*
 * Backs the setup wizard window, holding its pages and controls alongside the run state for the
 * setup. The constructor builds the controls before it records the culture, and Dispose releases
 * the components container before the base form cleans up.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Qframework.Common;
using Qframework.Common.Forms.WizardUtilities;

/// <summary>
/// Main window form for the Express Wizard.
/// </summary>
public sealed partial class SetupForm : Form
{
    /// <summary>
    /// The background task
    /// </summary>
    private BackgroundWorker backgroundWorker;
    /// <summary>
    /// Site name and path stay null until something assigns them; the constructor does not.
    /// </summary>
    private string siteName;
    private string sitePath;
    private bool setupFailed;
    /// <summary>
    /// The log buffer is created with the form, so appending to it never meets a null.
    /// </summary>
    private StringBuilder setupLog = new StringBuilder();
    /// <summary>
    /// Both option flags start true, so the options count as chosen unless something changes them.
    /// </summary>
    private bool firstOptionSelected = true;
    private bool secondOptionSelected = true;
    private CultureInfo culture;
    private IContainer components;
    private Label titleLabel;
    private Wizard wizard;
    private WizardPage welcomePage;
    private WizardPage licensePage;
    private InfoContainer licenseInfoContainer;
    private RichTextBox licenseTextBox;
    private InfoContainer welcomeInfoContainer;
    private CheckBox acceptCheckBox;
    private WizardPage progressPage;
    private InfoContainer progressInfoContainer;
    private ProgressBar progressBar;
    private Label progressLabel;
    private WizardPage finishPage;
    private InfoContainer finishInfoContainer;
    private RichTextBox finishTextBox;
    private Label firstOptionLabel;
    private CheckBox firstOptionCheckBox;
    private Label secondOptionLabel;
    private CheckBox secondOptionCheckBox;
    private WizardPage settingsPage;
    private InfoContainer settingsInfoContainer;
    private TextBox settingsTextBox;
    private Label settingsLabel;
    private RichTextBox settingsDescriptionTextBox;
    private Label welcomeLabel;
    private Label descriptionLabel;
    private PictureBox pictureBox1;
    private PictureBox pictureBox2;
    private PictureBox pictureBox3;
    private PictureBox pictureBox4;
    private PictureBox pictureBox5;

    public SetupForm()
    {
        InitializeComponent();
        // Read once after the controls are built; later changes to Application.CurrentCulture do
        // not update this field.
        this.culture = Application.CurrentCulture;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The container can be null when no component needed one, so it is checked before
            // disposal.
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
}
