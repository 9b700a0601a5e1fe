using System;
using System.Windows.Forms;
using Fennorix.Steps.Configuration;
using Qframework.Common;

namespace Fennorix.Steps.Design.Forms
{
    /// <summary>
    /// The dialog of a step: its name and description, and its configuration in a property grid. The configuration
    /// is edited on a copy that replaces the step's own when the dialog closes with OK.
    /// </summary>
    public class FrmStepBase : Form
    {
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _description = new TextBox();
        private readonly PropertyGrid _configuration = new PropertyGrid();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();
        private StepConfigBase _editedConfiguration;

        public FrmStepBase()
        {
            InitializeComponent();
        }

        public StepDesignBase Step { get; private set; }

        public void LoadStep(StepDesignBase step, bool readOnly)
        {
            Step = step;
            Text = step.ShapeName;
            _name.Text = step.Name;
            _description.Text = step.Description;
            // Cloned so the grid edits only the copy and Cancel leaves the step as it was; a step
            // without configuration shows an empty grid.
            _editedConfiguration = step.Configuration == null ? null : SerializationUtility.CloneObject(step.Configuration);
            _configuration.SelectedObject = _editedConfiguration;
            // Read-only also disables OK, so Ok_Click cannot write into the step.
            _name.ReadOnly = _description.ReadOnly = readOnly;
            _configuration.Enabled = _ok.Enabled = !readOnly;
            OnStepLoaded();
        }

        /// <summary>Lets a step's own dialog show more of the step.</summary>
        protected virtual void OnStepLoaded()
        {
        }

        /// <summary>Lets a step's own dialog store more into the step.</summary>
        protected virtual void OnStepSaving()
        {
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            Step.Name = _name.Text;
            Step.Description = _description.Text;
            // A null copy means the step had no configuration, which is left as is.
            if (_editedConfiguration != null) Step.Configuration = _editedConfiguration;
            // Runs after the base fields are stored, so a derived dialog sees the new name and
            // configuration.
            OnStepSaving();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            var nameLabel = new Label { Text = Properties.Resources.Name, Left = 8, Top = 12, Width = 90 };
            var descriptionLabel = new Label { Text = Properties.Resources.Description, Left = 8, Top = 40, Width = 90 };
            _name.SetBounds(100, 8, 272, 20);
            _name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _description.SetBounds(100, 36, 272, 20);
            _description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _configuration.SetBounds(8, 64, 364, 250);
            _configuration.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _configuration.ToolbarVisible = false;
            _ok.Text = "OK";
            _ok.SetBounds(216, 322, 75, 23);
            _ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ok.Click += Ok_Click;
            _cancel.Text = "Cancel";
            _cancel.SetBounds(297, 322, 75, 23);
            _cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(380, 353);
            Controls.AddRange(new Control[] { nameLabel, _name, descriptionLabel, _description, _configuration, _ok, _cancel });
            AcceptButton = _ok;
            CancelButton = _cancel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }
}
