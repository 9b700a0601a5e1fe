/*
 * Edits a ProcedureAlertMessage in a modal dialog with a general tab and a notifications tab.
 * Form_Load copies the alert's fields and extra addressees into the controls. The user can insert
 * tags into the subject through FrmTagPicker and add or remove addressees through
 * FrmSecurityMemberSelector. Confirming writes every control back into the same alert object,
 * which callers read through Alert, but only if at least one recipient is chosen. Cancelling
 * leaves the alert untouched.
 */
using Welsato.BusinessLayer.Messages.Procedures;
using Qframework.Common.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welsato.Common.Forms
{
    public class FrmAlert : Form, IReadOnlyEnabled
    {
        private ProcedureAlertMessage _alert;
        private TagHelper _tagHelper;
        private bool _isReadOnly;
        private RequiredFieldsManager _requiredFieldsManager;
        private IBackendActions _backendActions;

        private System.ComponentModel.IContainer components;
        private Button btnConfirm;
        private Button btnCancel;
        private TextBox txtName;
        private TextBox txtSubject;
        private NumericUpDown nuTimeout;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnTags;
        private TabControl tabControl;
        private TabPage tabGeneral;
        private TabPage tabNotifications;
        private HorizontalLine horizontalLine1;
        private CheckBox cbNotifyActuators;
        private CheckBox cbNotifyOwners;
        private CheckBox cbNotifyAlert;
        private HorizontalLine horizontalLine2;
        private ListViewWithClickableGroups lvwNotifyOtherAddressees;
        private ColumnHeader colName;
        private ColumnHeader colDescription;
        private Button btnDelete;
        private Button btnAdd;
        private ImageList imgMembers;
        private CheckBox cbUseRunningDays;

        public FrmAlert(IBackendActions backendActions, ProcedureAlertMessage alert, TagHelper tagHelper)
        {
            _backendActions = backendActions;
            InitializeComponent();
            // Built after InitializeComponent because the confirm button and the name and subject
            // boxes must already exist; it links those two fields to the confirm button.
            _requiredFieldsManager = new RequiredFieldsManager(this, btnConfirm, new Control[] { txtName, txtSubject });
            _alert = alert;
            _tagHelper = tagHelper;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProcedureAlertMessage Alert => _alert;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            this.txtName.Text = this._alert.Name;
            // nuTimeout accepts only 1 to 1000 (set in InitializeComponent), so an alert timeout
            // outside that range makes this assignment throw ArgumentOutOfRangeException.
            this.nuTimeout.Value = this._alert.Timeout;
            this.txtSubject.Text = this._alert.Subject;
            this.cbNotifyAlert.Checked = this._alert.NotifyAlertAddressees;
            this.cbNotifyOwners.Checked = this._alert.NotifyOwners;
            this.cbNotifyActuators.Checked = this._alert.NotifyActuators;
            this.cbUseRunningDays.Checked = this._alert.UseRunningDays;

            foreach (var item in this._alert.OtherAddressees)
            {
                FillMembersList(lvwNotifyOtherAddressees, item);
            }
        }

        private void FillMembersList(ListViewWithClickableGroups list, Qframework.BusinessLayer.Messages.Security.SimpleSecurityMemberMessage value)
        {
            // The first true flag wins: work queue 3, node 2, group 1, otherwise 0. A member with
            // both IsNode and IsGroup set lands in group 2.
            var groupIndex = value.IsWorkQueue ? 3 : (value.IsNode ? 2 : (value.IsGroup ? 1 : 0));
            list.Items.Add(new ListViewItemWithEvents<Qframework.BusinessLayer.Messages.Security.SimpleSecurityMemberMessage>(
                new string[] { value.Name, value.Description }, value, groupIndex) { Name = value.Id.ToString() });
        }

        private void btnTags_Click(object sender, EventArgs e)
        {
            FrmTagPicker frmTagPicker = new FrmTagPicker(_tagHelper);
            if (frmTagPicker.ShowDialog() == DialogResult.OK)
            {
                // Replaces the current selection, or inserts at the caret when nothing is
                // selected.
                txtSubject.SelectedText = frmTagPicker.GeneratedTag;
                MaybeTruncateText(txtSubject);
            }
        }

        /// <summary>
        /// Cuts the text back to MaxLength when an inserted tag made it longer. With MaxLength 10
        /// and 14 characters, the first 10 are kept.
        /// </summary>
        private void MaybeTruncateText(TextBox textBox)
        {
            if (textBox.Text.Length > textBox.MaxLength)
            {
                textBox.Text = textBox.Text.Substring(0, textBox.MaxLength);
            }
        }

        private void txtSubject_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left double-click on an editable form opens the picker.
            if (e.Clicks == 2 && e.Button == MouseButtons.Left && !_isReadOnly)
            {
                // Takes the character index under the pointer, so the tag goes where the user
                // clicked rather than at the current selection.
                int pos = txtSubject.GetCharIndexFromPosition(new System.Drawing.Point(e.X, e.Y));
                FrmTagPicker frmTagPicker = new FrmTagPicker(_tagHelper);
                if (frmTagPicker.ShowDialog() == DialogResult.OK)
                {
                    txtSubject.Text = txtSubject.Text.Insert(pos, frmTagPicker.GeneratedTag);
                    MaybeTruncateText(txtSubject);
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // At least one recipient is required: one of the three checkboxes or any listed
            // addressee. Otherwise a message appears, the dialog stays open, and the alert is not
            // changed.
            if (cbNotifyActuators.Checked || cbNotifyOwners.Checked || cbNotifyAlert.Checked || lvwNotifyOtherAddressees.Items.Count > 0)
            {
                _alert.Name = this.txtName.Text;
                // The control allows whole values from 1 to 1000, so the conversion cannot
                // overflow.
                _alert.Timeout = Convert.ToInt32(this.nuTimeout.Value);
                _alert.UseRunningDays = this.cbUseRunningDays.Checked;
                _alert.Subject = this.txtSubject.Text;
                _alert.NotifyAlertAddressees = this.cbNotifyAlert.Checked;
                _alert.NotifyOwners = this.cbNotifyOwners.Checked;
                _alert.NotifyActuators = this.cbNotifyActuators.Checked;

                // The addressee list is rebuilt from the list view so that removals made in the
                // dialog reach the alert. Each item's Value is the member object that was stored
                // when the row was added.
                _alert.OtherAddressees.Clear();
                foreach (ListViewItemWithEvents<Qframework.BusinessLayer.Messages.Security.SimpleSecurityMemberMessage> item in lvwNotifyOtherAddressees.Items)
                {
                    _alert.OtherAddressees.Add(item.Value);
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBoxHelper.Show(LocalizedStrings.PROCEDURE_ERROR_SELECT_NOTIFY_PEOPLE_MSG());
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FrmSecurityMemberSelector frm = new FrmSecurityMemberSelector(_backendActions, true);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                foreach (var item in frm.NewMembers)
                {
                    // Members already present by Id are skipped, so adding the same member twice
                    // leaves one row.
                    if (!lvwNotifyOtherAddressees.Items.ContainsKey(item.Id.ToString()))
                        FillMembersList(lvwNotifyOtherAddressees, item);
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            ListViewHelper.RemoveSelectedItems(this.lvwNotifyOtherAddressees);
        }

        private void lvwNotifyWorkQueues_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key removes the selected rows only when the form is not read-only.
            if (e.KeyCode == Keys.Delete && !_isReadOnly)
            {
                ListViewHelper.RemoveSelectedItems(this.lvwNotifyOtherAddressees);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the ImageList; releasing it frees the member icons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab pages and the dialog are laid out, and their texts applied, from the form's
        /// resources. nuTimeout is bounded to 1 to 1000. The confirm and cancel buttons double as
        /// the Enter and Esc buttons, and imgMembers supplies four icons for the list view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAlert));
            this.btnConfirm = new Button();
            this.btnCancel = new Button();
            this.txtName = new TextBox();
            this.txtSubject = new TextBox();
            this.nuTimeout = new NumericUpDown();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.btnTags = new Button();
            this.tabControl = new TabControl();
            this.tabGeneral = new TabPage();
            this.cbUseRunningDays = new CheckBox();
            this.tabNotifications = new TabPage();
            this.btnDelete = new Button();
            this.btnAdd = new Button();
            this.lvwNotifyOtherAddressees = new ListViewWithClickableGroups();
            this.colName = new ColumnHeader();
            this.colDescription = new ColumnHeader();
            this.imgMembers = new ImageList(this.components);
            this.horizontalLine2 = new HorizontalLine();
            this.horizontalLine1 = new HorizontalLine();
            this.cbNotifyActuators = new CheckBox();
            this.cbNotifyOwners = new CheckBox();
            this.cbNotifyAlert = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nuTimeout)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabNotifications.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, ResourceLookup.Get(796421513));
            this.btnConfirm.Name = ResourceLookup.Get(796421513);
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, ResourceLookup.Get(796421621));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = ResourceLookup.Get(796421621);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, ResourceLookup.Get(796421174));
            this.txtName.Name = ResourceLookup.Get(796421174);
            // 
            // txtSubject
            // 
            this.txtSubject.AcceptsReturn = true;
            resources.ApplyResources(this.txtSubject, ResourceLookup.Get(796421152));
            this.txtSubject.Name = ResourceLookup.Get(796421152);
            this.txtSubject.MouseDown += new MouseEventHandler(this.txtSubject_MouseDown);
            // 
            // nuTimeout
            // 
            resources.ApplyResources(this.nuTimeout, ResourceLookup.Get(796421143));
            this.nuTimeout.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nuTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nuTimeout.Name = ResourceLookup.Get(796421143);
            this.nuTimeout.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, ResourceLookup.Get(796421126));
            this.label1.Name = ResourceLookup.Get(796421126);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, ResourceLookup.Get(796421232));
            this.label2.Name = ResourceLookup.Get(796421232);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, ResourceLookup.Get(796421223));
            this.label3.Name = ResourceLookup.Get(796421223);
            // 
            // btnTags
            // 
            resources.ApplyResources(this.btnTags, ResourceLookup.Get(796421206));
            this.btnTags.Name = ResourceLookup.Get(796421206);
            this.btnTags.UseVisualStyleBackColor = true;
            this.btnTags.Click += new EventHandler(this.btnTags_Click);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, ResourceLookup.Get(796421195));
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabNotifications);
            this.tabControl.Name = ResourceLookup.Get(796421195);
            this.tabControl.SelectedIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.cbUseRunningDays);
            this.tabGeneral.Controls.Add(this.label1);
            this.tabGeneral.Controls.Add(this.btnTags);
            this.tabGeneral.Controls.Add(this.txtName);
            this.tabGeneral.Controls.Add(this.label3);
            this.tabGeneral.Controls.Add(this.txtSubject);
            this.tabGeneral.Controls.Add(this.label2);
            this.tabGeneral.Controls.Add(this.nuTimeout);
            resources.ApplyResources(this.tabGeneral, ResourceLookup.Get(796421305));
            this.tabGeneral.Name = ResourceLookup.Get(796421305);
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // cbUseRunningDays
            // 
            resources.ApplyResources(this.cbUseRunningDays, ResourceLookup.Get(796421288));
            this.cbUseRunningDays.Name = ResourceLookup.Get(796421288);
            this.cbUseRunningDays.UseVisualStyleBackColor = true;
            // 
            // tabNotifications
            // 
            this.tabNotifications.Controls.Add(this.btnDelete);
            this.tabNotifications.Controls.Add(this.btnAdd);
            this.tabNotifications.Controls.Add(this.lvwNotifyOtherAddressees);
            this.tabNotifications.Controls.Add(this.horizontalLine2);
            this.tabNotifications.Controls.Add(this.horizontalLine1);
            this.tabNotifications.Controls.Add(this.cbNotifyActuators);
            this.tabNotifications.Controls.Add(this.cbNotifyOwners);
            this.tabNotifications.Controls.Add(this.cbNotifyAlert);
            resources.ApplyResources(this.tabNotifications, ResourceLookup.Get(796421251));
            this.tabNotifications.Name = ResourceLookup.Get(796421251);
            this.tabNotifications.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, ResourceLookup.Get(796421360));
            this.btnDelete.Name = ResourceLookup.Get(796421360);
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, ResourceLookup.Get(796421359));
            this.btnAdd.Name = ResourceLookup.Get(796421359);
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // lvwNotifyOtherAddressees
            // 
            resources.ApplyResources(this.lvwNotifyOtherAddressees, ResourceLookup.Get(796421313));
            this.lvwNotifyOtherAddressees.ClickedGroup = null;
            this.lvwNotifyOtherAddressees.Columns.AddRange(new ColumnHeader[] { this.colName, this.colDescription });
            this.lvwNotifyOtherAddressees.EnabledCheckBoxes = true;
            this.lvwNotifyOtherAddressees.FullRowSelect = true;
            this.lvwNotifyOtherAddressees.Name = ResourceLookup.Get(796421313);
            this.lvwNotifyOtherAddressees.SmallImageList = this.imgMembers;
            this.lvwNotifyOtherAddressees.UseCompatibleStateImageBehavior = false;
            this.lvwNotifyOtherAddressees.View = View.Details;
            this.lvwNotifyOtherAddressees.KeyDown += new KeyEventHandler(this.lvwNotifyWorkQueues_KeyDown);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, ResourceLookup.Get(796421948));
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, ResourceLookup.Get(796421915));
            // 
            // imgMembers
            // 
            this.imgMembers.ImageStream = (ImageListStreamer)resources.GetObject(ResourceLookup.Get(796421492));
            this.imgMembers.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMembers.Images.SetKeyName(0, ResourceLookup.Get(796422005));
            this.imgMembers.Images.SetKeyName(1, ResourceLookup.Get(796421995));
            this.imgMembers.Images.SetKeyName(2, ResourceLookup.Get(796421976));
            this.imgMembers.Images.SetKeyName(3, ResourceLookup.Get(796422074));
            // 
            // horizontalLine2
            // 
            resources.ApplyResources(this.horizontalLine2, ResourceLookup.Get(796422035));
            this.horizontalLine2.Name = ResourceLookup.Get(796422035);
            // 
            // horizontalLine1
            // 
            resources.ApplyResources(this.horizontalLine1, ResourceLookup.Get(796422021));
            this.horizontalLine1.Name = ResourceLookup.Get(796422021);
            // 
            // cbNotifyActuators
            // 
            resources.ApplyResources(this.cbNotifyActuators, ResourceLookup.Get(796422143));
            this.cbNotifyActuators.Name = ResourceLookup.Get(796422143);
            this.cbNotifyActuators.UseVisualStyleBackColor = true;
            // 
            // cbNotifyOwners
            // 
            resources.ApplyResources(this.cbNotifyOwners, ResourceLookup.Get(796422124));
            this.cbNotifyOwners.Name = ResourceLookup.Get(796422124);
            this.cbNotifyOwners.UseVisualStyleBackColor = true;
            // 
            // cbNotifyAlert
            // 
            resources.ApplyResources(this.cbNotifyAlert, ResourceLookup.Get(796422108));
            this.cbNotifyAlert.Name = ResourceLookup.Get(796422108);
            this.cbNotifyAlert.UseVisualStyleBackColor = true;
            // 
            // FrmAlert
            // 
            this.AcceptButton = this.btnConfirm;
            resources.ApplyResources(this, ResourceLookup.Get(796421605));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceLookup.Get(796421684);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nuTimeout)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabNotifications.ResumeLayout(false);
            this.tabNotifications.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
