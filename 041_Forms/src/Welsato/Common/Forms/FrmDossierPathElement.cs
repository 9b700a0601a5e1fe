/*
 * Edits one step of a procedure path in a modal dialog. The step covers the chosen organization
 * node or datum, the entrust flag, the citizen message, the signature and actuation limits, the
 * allowed and required actuation lists, the alerts, the notification mode and the help text. The
 * caller builds the form with one of two constructors and may load an existing element with
 * SetPathElement. It then shows the dialog and, on OK, reads the result back with GetPathElement.
 * Alert subjects are turned from ids into names when loaded and back into ids when read, both
 * through the same TagHelper, which is also shared with the alert editor. The node and data ids
 * live in fields rather than controls; the selector and unselect paths set at most one of them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welsato.BusinessLayer.Messages.Procedures;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.Forms;

#endregion


namespace Welsato.Common.Forms
{
    public partial class FrmDossierPathElement : Form, IReadOnlyEnabled
    {
        /// <summary>
        /// Built in each constructor from the accept button and the read-only name box, with
        /// ValidateControls run once right after.
        /// </summary>
        private RequiredFieldsManager requiredFields;
        /// <summary>
        /// Catalog of actuation templates; never null after construction. SetActuations uses it to
        /// turn stored ids into display names, and both selector dialogs receive it.
        /// </summary>
        private List<ActuationTemplateMessage> actuationsTemplates;
        /// <summary>
        /// Ids of the selected node and datum; Guid.Empty means nothing is selected. GetPathElement
        /// copies both as they stand.
        /// </summary>
        private Guid nodeId = Guid.Empty;
        private Guid dataId = Guid.Empty;
        /// <summary>
        /// Converts alert subjects between id form and name form; handed to every FrmAlert opened
        /// here.
        /// </summary>
        private TagHelper tagHelper;
        /// <summary>
        /// Tree passed to FrmPathNodeSelector whenever the selection is changed.
        /// </summary>
        private OrganizationNodeRequestResponse nodeTree;
        /// <summary>
        /// Assigned only by the second constructor, and read only when useQModelMode is true.
        /// </summary>
        private TemplateDataMessage.TemplateDataDataTable applicationData;
        private DataDomainMessage.DataDomainDataTable dataDomains;
        private bool? isEnabled;
        /// <summary>
        /// True only when the second constructor ran; it decides which FrmPathNodeSelector
        /// constructor ChangeOptionButton_Click calls.
        /// </summary>
        private bool useQModelMode;
        private IBackendActions backendActions;
        /// <summary>
        /// Checked at event time, so changing it needs no refresh. It blocks removing actuations,
        /// deleting alerts with the Delete key, and editing in the alert dialog; it disables no
        /// controls.
        /// </summary>
        private bool isReadOnly;

        private IContainer components;
        private Button buttonCancel;
        private Button buttonAccept;
        private TextBox textBoxName;
        private PictureBox pictureBoxType;
        private TextBox textBoxMessage;
        private HorizontalLine horizontalLine1;
        private HorizontalLine horizontalLine2;
        private Button buttonChangeOption;
        private HorizontalLine horizontalLine3;
        private CheckBox checkBoxEntrust;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageActuations;
        private GroupBox groupBoxRequiredActuations;
        private GroupBox groupBoxAllowedActuations;
        private Button buttonRemoveRequiredActuations;
        private Button buttonAddRequiredActuations;
        private Button buttonRemoveAllowedActuations;
        private Button buttonAddAllowedActuations;
        private ListBox listBoxRequiredActuations;
        private ListBox listBoxAllowedActuations;
        private CheckBox checkBoxRestrictOptions;
        private HorizontalLine horizontalLine6;
        private HorizontalLine horizontalLine7;
        private Label labelMaxActuations;
        private Label labelMinActuations;
        private NumericUpDown numericUpDownMaxActuations;
        private NumericUpDown numericUpDownMinActuations;
        private TabPage tabPageAlerts;
        private Button buttonRemoveAlert;
        private Button buttonModifyAlert;
        private Button buttonAddAlert;
        private ListViewWithClickableGroups listViewAlerts;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private HorizontalLine horizontalLine4;
        private NumericUpDown numericUpDownMinSignatures;
        private Label labelMinSignatures;
        private FormHelpProvider formHelpProvider;
        private Label labelNotificationMode;
        private HorizontalLine horizontalLine5;
        private ComboBox comboBoxNotificationMode;
        private Button buttonUnselect;
        private TabPage tabPageHelp;
        private CheckBox checkBoxShowHelpAfterTransition;
        private HorizontalLine horizontalLine8;
        private TextArea textAreaHelp;

        /// <summary>
        /// Takes a ready-made TagHelper, so no application data or data domains are available and
        /// the node selector opens in its plain form.
        /// </summary>
        public FrmDossierPathElement(IBackendActions backendActions,
            List<ActuationTemplateMessage> actuationsTemplates, TagHelper tagHelper,
            OrganizationNodeRequestResponse nodeTree)
        {
            this.backendActions = backendActions;
            this.InitializeComponent();

            // The name box is the only control given to the required-fields manager.
            this.requiredFields = new RequiredFieldsManager(this.buttonAccept, new Control[] {this.textBoxName});
            this.requiredFields.ValidateControls();

            this.actuationsTemplates = actuationsTemplates;
            // A null catalog becomes an empty list, so the Find calls and selector dialogs later
            // get a list to work on.
            if (this.actuationsTemplates == null)
            {
                this.actuationsTemplates = new List<ActuationTemplateMessage>();
            }

            this.tagHelper = tagHelper;

            this.nodeTree = nodeTree;

            this.useQModelMode = false;
        }

        /// <summary>
        /// Builds its own TagHelper from the procedure data and keeps application data and data
        /// domains for the extended node selector.
        /// </summary>
        public FrmDossierPathElement(IBackendActions backendActions,
            List<ActuationTemplateMessage> actuationsTemplates, List<ProcedureDataMessage> procedureData,
            OrganizationNodeRequestResponse nodeTree, TemplateDataMessage.TemplateDataDataTable applicationData,
            DataDomainMessage.DataDomainDataTable dataDomains)
        {
            this.backendActions = backendActions;
            this.InitializeComponent();

            this.requiredFields = new RequiredFieldsManager(this.buttonAccept, new Control[] {this.textBoxName});
            this.requiredFields.ValidateControls();

            this.actuationsTemplates = actuationsTemplates;
            if (this.actuationsTemplates == null)
            {
                this.actuationsTemplates = new List<ActuationTemplateMessage>();
            }

            // A null list becomes empty, which gives a TagHelper with no tags.
            if (procedureData == null)
            {
                procedureData = new List<ProcedureDataMessage>();
            }

            // GetTags maps each procedure datum id to its name; a repeated id makes Dictionary.Add
            // throw.
            this.tagHelper = new TagHelper(this.GetTags(procedureData));
            this.nodeTree = nodeTree;
            this.applicationData = applicationData;
            this.dataDomains = dataDomains;

            this.useQModelMode = true;
        }

        #region Private Methods
        /// <summary>
        /// Runs when the form is first shown, after any SetPathElement call.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            // A null sender skips the confirmation and list clearing, so this call only enables or
            // disables the two group boxes to match the checkbox. Setting Checked to its current
            // value raises no event, so this sync is needed.
            this.checkBoxActuations_CheckedChanged(null, EventArgs.Empty);

            // With no mode chosen yet, the first entry is selected, which GetPathElement turns
            // into a null notification setting.
            if (this.comboBoxNotificationMode.SelectedIndex < 0)
            {
                this.comboBoxNotificationMode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the id-to-name map for TagHelper in input order; an empty list gives an empty
        /// map.
        /// </summary>
        private Dictionary<Guid, string> GetTags(List<ProcedureDataMessage> procedureData)
        {
            Dictionary<Guid, string> tags = new Dictionary<Guid, string>();

            foreach (ProcedureDataMessage data in procedureData)
            {
                tags.Add(data.Id, data.Name);
            }

            return tags;
        }

        /// <summary>
        /// Only closes with OK; callers read the edited values through GetPathElement afterwards.
        /// </summary>
        private void ButtonAccept_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Builds a new message from the current control state and the stored ids each time it is
        /// called; nothing is read from an earlier loaded element.
        /// </summary>
        public ProcedurePathElementMessage GetPathElement()
        {
            ProcedurePathElementMessage ppem = new ProcedurePathElementMessage();

            ppem.NodeId = this.nodeId;
            ppem.DataId = this.dataId;
            ppem.NodeName = this.textBoxName.Text;
            ppem.EnableEntrust = this.checkBoxEntrust.Checked;
            ppem.CitizenMessage = this.textBoxMessage.Text;
            ppem.MinSignatures = Convert.ToInt32(this.numericUpDownMinSignatures.Value);
            ppem.MinActuations = Convert.ToInt32(this.numericUpDownMinActuations.Value);
            ppem.MaxActuations = Convert.ToInt32(this.numericUpDownMaxActuations.Value);
            ppem.RestrictActuations = this.checkBoxRestrictOptions.Checked;

            // Combo index maps to the nullable flag: 1 gives true, 2 gives false, and 0 or no
            // selection gives null. For example, index 2 means notifications are turned off
            // explicitly, not left at null.
            if (this.comboBoxNotificationMode.SelectedIndex > 0)
            {
                ppem.IsNotificationEnabled = this.comboBoxNotificationMode.SelectedIndex == 1;
            }
            else
            {
                ppem.IsNotificationEnabled = null;
            }

            // When restriction is off, the allowed and required lists are not assigned at all.
            if (ppem.RestrictActuations)
            {
                ppem.AllowedActuations = this.GetActuations(this.listBoxAllowedActuations);
                ppem.RequiredActuations = this.GetActuations(this.listBoxRequiredActuations);
            }

            // A new message holds no lists.
            ppem.Alerts = new List<ProcedureAlertMessage>();
            foreach (ListViewItem lvi in this.listViewAlerts.Items)
            {
                // Every alert row must be an AlertListItem for this cast to succeed.
                ProcedureAlertMessage pam = ((AlertListItem) lvi).ProcedureAlert;

                // Reverses the id-to-name conversion done in SetAlerts, so the message carries ids
                // in the subject.
                pam.Subject = this.tagHelper.ReplaceNamesWithIds(pam.Subject);

                ppem.Alerts.Add(pam);
            }

            ppem.HelpText = this.textAreaHelp.Text;
            ppem.DisplayHelpAutomatically = this.checkBoxShowHelpAfterTransition.Checked;

            return ppem;
        }

        /// <summary>
        /// Collects the Guid values of the items in display order; an empty list box gives an empty
        /// list.
        /// </summary>
        private List<Guid> GetActuations(ListBox listBox)
        {
            List<Guid> actIds = new List<Guid>();

            foreach (ListBoxItem<Guid> act in listBox.Items)
            {
                actIds.Add(act.Value);
            }

            return actIds;
        }

        /// <summary>
        /// Fills the controls from an existing element. The actuation lists and alerts are appended
        /// to, not replaced, so call this once on a fresh form before it is shown.
        /// </summary>
        public void SetPathElement(ProcedurePathElementMessage pathElement)
        {
            // A non-empty DataId means the element points at a datum, so the data icon is shown;
            // otherwise the node icon is used.
            if (pathElement.DataId == Guid.Empty)
            {
                this.pictureBoxType.Image = LocalizedStrings.IMG_NODE;
            }
            else
            {
                this.pictureBoxType.Image = LocalizedStrings.IMG_DATA;
            }

            this.nodeId = pathElement.NodeId;
            this.dataId = pathElement.DataId;
            this.textBoxName.Text = pathElement.NodeName;
            this.checkBoxEntrust.Checked = pathElement.EnableEntrust;
            this.textBoxMessage.Text = pathElement.CitizenMessage;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the stored number falls
            // outside the control's designer range.
            this.numericUpDownMinSignatures.Value = pathElement.MinSignatures;
            this.numericUpDownMinActuations.Value = pathElement.MinActuations;
            // Setting min then max fires the ValueChanged handlers. A stored max below min (and
            // not 0) pulls min down to max.
            this.numericUpDownMaxActuations.Value = pathElement.MaxActuations;

            // Inverse of the mapping in GetPathElement: true gives 1, false gives 2, null gives 0.
            if (pathElement.IsNotificationEnabled != null)
            {
                this.comboBoxNotificationMode.SelectedIndex = pathElement.IsNotificationEnabled.Value ? 1 : 2;
            }
            else
            {
                this.comboBoxNotificationMode.SelectedIndex = 0;
            }

            // The checkbox is set before the lists are filled, so a CheckedChanged that clears the
            // lists cannot drop the loaded items.
            this.checkBoxRestrictOptions.Checked = pathElement.RestrictActuations;

            // Ids with no matching template in the catalog are left out silently.
            this.SetActuations(this.listBoxAllowedActuations, pathElement.AllowedActuations);
            this.SetActuations(this.listBoxRequiredActuations, pathElement.RequiredActuations);

            this.SetAlerts(pathElement.Alerts);

            this.textAreaHelp.Text = pathElement.HelpText;
            this.checkBoxShowHelpAfterTransition.Checked = pathElement.DisplayHelpAutomatically;
        }

        /// <summary>
        /// Rebuilds each alert for display. Other addressees are fetched fresh from the backend,
        /// one request per alert, and the subject is converted to names.
        /// </summary>
        private void SetAlerts(List<ProcedureAlertMessage> alerts)
        {
            foreach (ProcedureAlertMessage alert in alerts)
            {
                List<SimpleSecurityMemberMessage> otherAddressees = new List<SimpleSecurityMemberMessage>();

                // Alerts without other addressees make no backend call; OtherAddressees itself
                // must not be null.
                if (alert.OtherAddressees.Count > 0)
                {
                    SecurityMembersListRequest members = new SecurityMembersListRequest();
                    members.MembersToRetrieve = new List<Guid>();

                    foreach (SimpleSecurityMemberMessage ssm in alert.OtherAddressees)
                    {
                        members.MembersToRetrieve.Add(ssm.Id);
                    }

                    // Only rows the backend returns are kept, in the order it returns them. An id
                    // with no matching row drops out of the rebuilt alert.
                    foreach (SecurityMemberMessage.SecurityMemberRow row in
                        this.backendActions.GetSecurityMembers(members).Rows)
                    {
                        SimpleSecurityMemberMessage otherAddressee = new SimpleSecurityMemberMessage(
                            new Guid(row.MemberId), row.Name, row.Description, row.IsGroup, row.IsNode, row.IsWorkQueue
                        );

                        otherAddressees.Add(otherAddressee);
                    }
                }

                // A new message is built rather than editing the incoming one, so the caller's
                // alert keeps its id-form subject.
                ProcedureAlertMessage alertProcessed =
                    new ProcedureAlertMessage(alert.Id, alert.Name, alert.Timeout, alert.UseRunningDays,
                        this.tagHelper.ReplaceIdsWithNames(alert.Subject), alert.NotifyAlertAddressees, alert.NotifyOwners,
                        alert.NotifyActuators, otherAddressees);

                this.listViewAlerts.Items.Add(new AlertListItem(alertProcessed));
            }
        }

        /// <summary>
        /// Resolves each id with a linear search of the catalog; duplicates in the id list produce
        /// duplicate entries.
        /// </summary>
        private void SetActuations(ListBox listBox, List<Guid> actuations)
        {
            foreach (Guid actId in actuations)
            {
                ActuationTemplateMessage act = this.actuationsTemplates.Find(actuation => actuation.Id == actId);

                if (act != null)
                {
                    listBox.Items.Add(new ListBoxItem<Guid>(act.Name, act.Id));
                }
            }
        }

        /// <summary>
        /// Lets the user pick a node or a datum. Choosing one clears the other id; cancelling, or
        /// confirming with nothing selected, leaves everything as it was.
        /// </summary>
        private void ChangeOptionButton_Click(object sender, EventArgs e)
        {
            FrmPathNodeSelector selAskerPathElement;

            // The extended selector also offers application data, so a datum can be chosen only in
            // this mode.
            if (this.useQModelMode)
            {
                selAskerPathElement =
                    new FrmPathNodeSelector(this.nodeTree, this.applicationData, this.dataDomains);
            }
            else
            {
                selAskerPathElement = new FrmPathNodeSelector(this.nodeTree);
            }

            if (selAskerPathElement.ShowDialog() == DialogResult.OK)
            {
                // If the selector reports a node, any datum it also reports is ignored.
                if (selAskerPathElement.SelectedNode != null)
                {
                    this.nodeId = selAskerPathElement.SelectedNode.Id;
                    this.dataId = Guid.Empty;
                    this.isEnabled = !selAskerPathElement.SelectedNode.Enabled;
                    this.textBoxName.Text = selAskerPathElement.SelectedNode.Name;
                    this.pictureBoxType.Image = LocalizedStrings.IMG_NODE;
                }
                else if (selAskerPathElement.SelectedDatum != null)
                {
                    this.nodeId = Guid.Empty;
                    // The datum id is converted into a Guid before it is stored.
                    this.dataId = new Guid(selAskerPathElement.SelectedDatum.Id);
                    this.isEnabled = null;
                    this.textBoxName.Text = selAskerPathElement.SelectedDatum.Name;
                    this.pictureBoxType.Image = LocalizedStrings.IMG_DATA;
                }
            }
        }

        /// <summary>
        /// Adds the picked templates to the allowed list and keeps the two lists disjoint: an item
        /// newly added here is removed from the required list.
        /// </summary>
        private void AddAllowedActuations(object sender, EventArgs e)
        {
            FrmActuationTemplateSelector f = new FrmActuationTemplateSelector(this.actuationsTemplates);

            if (f.ShowDialog() == DialogResult.OK)
            {
                foreach (ActuationTemplateMessage att in f.SelectedActuationTemplates)
                {
                    ListBoxItem<Guid> item = new ListBoxItem<Guid>(att.Name, att.Id);

                    // Duplicate detection relies on ListBox.Items.Contains, which uses the items'
                    // Equals.
                    if (!this.listBoxAllowedActuations.Items.Contains(item))
                    {
                        this.listBoxAllowedActuations.Items.Add(item);

                        if (this.listBoxRequiredActuations.Items.Contains(item))
                        {
                            this.listBoxRequiredActuations.Items.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected allowed actuations unless the form is read-only.
        /// </summary>
        private void RemoveAllowedActuations(object sender, EventArgs e)
        {
            if (!this.isReadOnly)
            {
                // The selection is copied first because removing items changes SelectedItems while
                // it would still be enumerated.
                ListBoxItem<Guid>[] selectedItems = new ListBoxItem<Guid>[this.listBoxAllowedActuations.SelectedItems.Count];
                this.listBoxAllowedActuations.SelectedItems.CopyTo(selectedItems, 0);

                foreach (ListBoxItem<Guid> item in selectedItems)
                {
                    this.listBoxAllowedActuations.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Mirror of AddAllowedActuations: a template added as required is taken off the allowed
        /// list.
        /// </summary>
        private void AddRequiredActuations(object sender, EventArgs e)
        {
            FrmActuationTemplateSelector f = new FrmActuationTemplateSelector(this.actuationsTemplates);

            if (f.ShowDialog() == DialogResult.OK)
            {
                foreach (ActuationTemplateMessage att in f.SelectedActuationTemplates)
                {
                    ListBoxItem<Guid> item = new ListBoxItem<Guid>(att.Name, att.Id);

                    if (!this.listBoxRequiredActuations.Items.Contains(item))
                    {
                        this.listBoxRequiredActuations.Items.Add(item);

                        if (this.listBoxAllowedActuations.Items.Contains(item))
                        {
                            this.listBoxAllowedActuations.Items.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same copy-then-remove pattern as RemoveAllowedActuations, applied to the required list.
        /// </summary>
        private void RemoveRequiredActuations(object sender, EventArgs e)
        {
            if (!this.isReadOnly)
            {
                ListBoxItem<Guid>[] selectedItems = new ListBoxItem<Guid>[this.listBoxRequiredActuations.SelectedItems.Count];
                this.listBoxRequiredActuations.SelectedItems.CopyTo(selectedItems, 0);

                foreach (ListBoxItem<Guid> item in selectedItems)
                {
                    this.listBoxRequiredActuations.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Raised by the checkbox and, with a null sender, by FormLoad. When the user unticks it,
        /// they must confirm, because both lists are then emptied. Answering No re-ticks it, which
        /// re-enters this handler with Checked true and only enables the group boxes.
        /// </summary>
        private void checkBoxActuations_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && !this.checkBoxRestrictOptions.Checked)
            {
                if (MessageBoxHelper.ShowConfirmation(LocalizedStrings.WARNING_RESET_ALLOWED_REQUIRED_ACTUATIONS) ==
                    DialogResult.No)
                {
                    this.checkBoxRestrictOptions.Checked = true;
                    return;
                }

                this.listBoxAllowedActuations.Items.Clear();
                this.listBoxRequiredActuations.Items.Clear();
            }

            // The group boxes follow the checkbox, so the lists can be edited only while
            // restriction is on.
            this.groupBoxRequiredActuations.Enabled = this.checkBoxRestrictOptions.Checked;
            this.groupBoxAllowedActuations.Enabled = this.checkBoxRestrictOptions.Checked;
        }

        /// <summary>
        /// Keeps min at or below max, with a max of 0 treated as no upper limit. Example: with max
        /// 3, raising min to 5 sets max to 5; with max 0, min 5 leaves max at 0.
        /// </summary>
        private void numericUpDownMinActuations_ValueChanged(object sender, EventArgs e)
        {
            if (this.numericUpDownMinActuations.Value > this.numericUpDownMaxActuations.Value &&
                this.numericUpDownMaxActuations.Value != 0)
            {
                // Setting max fires its own handler, which then finds max equal to min and changes
                // nothing, so the two handlers do not loop.
                this.numericUpDownMaxActuations.Value = this.numericUpDownMinActuations.Value;
            }
        }

        /// <summary>
        /// Lowering max below min pulls min down with it: with min 4, setting max to 2 sets min to
        /// 2. Setting max to 0 leaves min alone.
        /// </summary>
        private void numericUpDownMaxActuations_ValueChanged(object sender, EventArgs e)
        {
            if (this.numericUpDownMaxActuations.Value < this.numericUpDownMinActuations.Value &&
                this.numericUpDownMaxActuations.Value != 0)
            {
                this.numericUpDownMinActuations.Value = this.numericUpDownMaxActuations.Value;
            }
        }

        /// <summary>
        /// Wired to the list view's DoubleClick event in InitializeComponent.
        /// </summary>
        private void listViewAlerts_RightDoubleClick(object sender, EventArgs e)
        {
            this.ModifySelectedAlert();
        }

        /// <summary>
        /// The Delete key removes the selected alerts, but not in read-only mode.
        /// </summary>
        private void listViewAlerts_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !this.isReadOnly)
            {
                ListViewHelper.RemoveSelectedItems(this.listViewAlerts);
            }
        }

        /// <summary>
        /// Opens the alert editor on a blank alert and adds the returned Alert only when the editor
        /// closes with OK.
        /// </summary>
        private void buttonAddAlert_Click(object sender, EventArgs e)
        {
            ProcedureAlertMessage pam = new ProcedureAlertMessage();

            FrmAlert selFrmAlert = new FrmAlert(this.backendActions, pam, this.tagHelper);

            if (selFrmAlert.ShowDialog() == DialogResult.OK)
            {
                pam = selFrmAlert.Alert;

                this.listViewAlerts.Items.Add(new AlertListItem(pam));
            }
        }

        private void buttonModifyAlert_Click(object sender, EventArgs e)
        {
            this.ModifySelectedAlert();
        }

        private void buttonRemoveAlert_Click(object sender, EventArgs e)
        {
            ListViewHelper.RemoveSelectedItems(this.listViewAlerts);
        }

        /// <summary>
        /// Edits only the first selected row. In read-only mode the editor is made read-only first;
        /// on OK the row's alert is replaced by the editor's result.
        /// </summary>
        private void ModifySelectedAlert()
        {
            if (this.listViewAlerts.SelectedItems.Count > 0)
            {
                if (this.listViewAlerts.SelectedItems[0] is AlertListItem alertItem)
                {
                    FrmAlert frm = new FrmAlert(this.backendActions, alertItem.ProcedureAlert, this.tagHelper);
                    
                    if (this.isReadOnly)
                    {
                        FormUtilities.MakeFormReadOnly(frm);
                    }

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        alertItem.ProcedureAlert = frm.Alert;
                    }
                }
            }
        }

        /// <summary>
        /// The Delete key goes through the remove method, which does the read-only check.
        /// </summary>
        private void listBoxAllowedActuations_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.RemoveAllowedActuations(sender, (EventArgs) e);
            }
        }

        private void listBoxRequiredActuations_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.RemoveRequiredActuations(sender, (EventArgs) e);
            }
        }

        /// <summary>
        /// Clears both ids, so GetPathElement reports Guid.Empty for each, and shows the root label
        /// with the node icon.
        /// </summary>
        private void UnselectNodeOrData(object sender, EventArgs e)
        {
            this.nodeId = Guid.Empty;
            this.dataId = Guid.Empty;
            this.isEnabled = false;
            this.textBoxName.Text = string.Format(ResourceLookup.GetString(796421669), LocalizedStrings.ROOT);
            this.pictureBoxType.Image = LocalizedStrings.IMG_NODE;
        }
        #endregion

        /// <summary>
        /// Pass-through to the help provider; hidden from the designer and not serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SpecificHelpFilePath
        {
            get { return this.formHelpProvider.SpecificHelpFilePath; }
            set { this.formHelpProvider.SpecificHelpFilePath = value; }
        }

        #region IReadOnlyEnabled Members

        /// <summary>
        /// Implements IReadOnlyEnabled; see the isReadOnly field for what it controls.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set { this.isReadOnly = value; }
        }

        #endregion

        /// <summary>
        /// Disposes designer components only when called from Dispose(), not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout, with control names and resource keys looked up at run time. The
        /// name box is read-only, so only the selector or unselect button changes it. The
        /// notification combo's three entries line up with indexes 0 to 2 used in GetPathElement
        /// and SetPathElement.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDossierPathElement));
            this.buttonCancel = new Button();
            this.buttonAccept = new Button();
            this.textBoxName = new TextBox();
            this.pictureBoxType = new PictureBox();
            this.textBoxMessage = new TextBox();
            this.buttonChangeOption = new Button();
            this.checkBoxEntrust = new CheckBox();
            this.tabControl = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.buttonUnselect = new Button();
            this.comboBoxNotificationMode = new ComboBox();
            this.labelNotificationMode = new Label();
            this.horizontalLine5 = new HorizontalLine();
            this.numericUpDownMinSignatures = new NumericUpDown();
            this.labelMinSignatures = new Label();
            this.horizontalLine4 = new HorizontalLine();
            this.horizontalLine2 = new HorizontalLine();
            this.horizontalLine3 = new HorizontalLine();
            this.horizontalLine1 = new HorizontalLine();
            this.tabPageActuations = new TabPage();
            this.labelMaxActuations = new Label();
            this.labelMinActuations = new Label();
            this.numericUpDownMaxActuations = new NumericUpDown();
            this.numericUpDownMinActuations = new NumericUpDown();
            this.checkBoxRestrictOptions = new CheckBox();
            this.groupBoxRequiredActuations = new GroupBox();
            this.buttonRemoveRequiredActuations = new Button();
            this.buttonAddRequiredActuations = new Button();
            this.listBoxRequiredActuations = new ListBox();
            this.groupBoxAllowedActuations = new GroupBox();
            this.listBoxAllowedActuations = new ListBox();
            this.buttonRemoveAllowedActuations = new Button();
            this.buttonAddAllowedActuations = new Button();
            this.horizontalLine7 = new HorizontalLine();
            this.horizontalLine6 = new HorizontalLine();
            this.tabPageAlerts = new TabPage();
            this.buttonRemoveAlert = new Button();
            this.buttonModifyAlert = new Button();
            this.buttonAddAlert = new Button();
            this.listViewAlerts = new ListViewWithClickableGroups();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.tabPageHelp = new TabPage();
            this.checkBoxShowHelpAfterTransition = new CheckBox();
            this.horizontalLine8 = new HorizontalLine();
            this.textAreaHelp = new TextArea();
            this.formHelpProvider = new FormHelpProvider();
            ((ISupportInitialize) this.pictureBoxType).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((ISupportInitialize) this.numericUpDownMinSignatures).BeginInit();
            this.tabPageActuations.SuspendLayout();
            ((ISupportInitialize) this.numericUpDownMaxActuations).BeginInit();
            ((ISupportInitialize) this.numericUpDownMinActuations).BeginInit();
            this.groupBoxRequiredActuations.SuspendLayout();
            this.groupBoxAllowedActuations.SuspendLayout();
            this.tabPageAlerts.SuspendLayout();
            this.tabPageHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, ResourceLookup.GetString(796421621));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = ResourceLookup.GetString(796421621);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // buttonAccept
            // 
            resources.ApplyResources(this.buttonAccept, ResourceLookup.GetString(796421649));
            this.buttonAccept.Name = ResourceLookup.GetString(796421649);
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new EventHandler(this.ButtonAccept_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.BackColor = SystemColors.Window;
            resources.ApplyResources(this.textBoxName, ResourceLookup.GetString(796421661));
            this.textBoxName.Name = ResourceLookup.GetString(796421661);
            this.textBoxName.ReadOnly = true;
            // 
            // pictureBoxType
            // 
            this.pictureBoxType.Image = LocalizedStrings.IMG_NODE;
            resources.ApplyResources(this.pictureBoxType, ResourceLookup.GetString(796421647));
            this.pictureBoxType.Name = ResourceLookup.GetString(796421647);
            this.pictureBoxType.TabStop = false;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.AcceptsReturn = true;
            resources.ApplyResources(this.textBoxMessage, ResourceLookup.GetString(796421757));
            this.textBoxMessage.Name = ResourceLookup.GetString(796421757);
            // 
            // buttonChangeOption
            // 
            resources.ApplyResources(this.buttonChangeOption, ResourceLookup.GetString(796421717));
            this.buttonChangeOption.Name = ResourceLookup.GetString(796421717);
            this.buttonChangeOption.UseVisualStyleBackColor = true;
            this.buttonChangeOption.Click += new EventHandler(this.ChangeOptionButton_Click);
            // 
            // checkBoxEntrust
            // 
            resources.ApplyResources(this.checkBoxEntrust, ResourceLookup.GetString(796421705));
            this.checkBoxEntrust.Checked = true;
            this.checkBoxEntrust.CheckState = CheckState.Checked;
            this.checkBoxEntrust.Name = ResourceLookup.GetString(796421705);
            this.checkBoxEntrust.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, ResourceLookup.GetString(796421195));
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageActuations);
            this.tabControl.Controls.Add(this.tabPageAlerts);
            this.tabControl.Controls.Add(this.tabPageHelp);
            this.formHelpProvider.SetHelpKeyword(this.tabControl, ResourceLookup.GetString(796421794));
            this.tabControl.Name = ResourceLookup.GetString(796421195);
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.buttonUnselect);
            this.tabPageGeneral.Controls.Add(this.comboBoxNotificationMode);
            this.tabPageGeneral.Controls.Add(this.labelNotificationMode);
            this.tabPageGeneral.Controls.Add(this.horizontalLine5);
            this.tabPageGeneral.Controls.Add(this.numericUpDownMinSignatures);
            this.tabPageGeneral.Controls.Add(this.labelMinSignatures);
            this.tabPageGeneral.Controls.Add(this.horizontalLine4);
            this.tabPageGeneral.Controls.Add(this.checkBoxEntrust);
            this.tabPageGeneral.Controls.Add(this.horizontalLine2);
            this.tabPageGeneral.Controls.Add(this.horizontalLine3);
            this.tabPageGeneral.Controls.Add(this.horizontalLine1);
            this.tabPageGeneral.Controls.Add(this.buttonChangeOption);
            this.tabPageGeneral.Controls.Add(this.pictureBoxType);
            this.tabPageGeneral.Controls.Add(this.textBoxName);
            this.tabPageGeneral.Controls.Add(this.textBoxMessage);
            this.formHelpProvider.SetHelpKeyword(this.tabPageGeneral, ResourceLookup.GetString(796421761));
            resources.ApplyResources(this.tabPageGeneral, ResourceLookup.GetString(796421305));
            this.tabPageGeneral.Name = ResourceLookup.GetString(796421305);
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // buttonUnselect
            // 
            resources.ApplyResources(this.buttonUnselect, ResourceLookup.GetString(796421864));
            this.buttonUnselect.Name = ResourceLookup.GetString(796421864);
            this.buttonUnselect.UseVisualStyleBackColor = true;
            this.buttonUnselect.Click += new EventHandler(this.UnselectNodeOrData);
            // 
            // comboBoxNotificationMode
            // 
            this.comboBoxNotificationMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxNotificationMode.FormattingEnabled = true;
            this.comboBoxNotificationMode.Items.AddRange(new object[]
            {
                resources.GetString(ResourceLookup.GetString(796421824)),
                resources.GetString(ResourceLookup.GetString(796420389)),
                resources.GetString(ResourceLookup.GetString(796420361))
            });
            resources.ApplyResources(this.comboBoxNotificationMode, ResourceLookup.GetString(796420461));
            this.comboBoxNotificationMode.Name = ResourceLookup.GetString(796420461);
            // 
            // labelNotificationMode
            // 
            resources.ApplyResources(this.labelNotificationMode, ResourceLookup.GetString(796420424));
            this.labelNotificationMode.Name = ResourceLookup.GetString(796420424);
            // 
            // horizontalLine5
            // 
            resources.ApplyResources(this.horizontalLine5, ResourceLookup.GetString(796420539));
            this.horizontalLine5.Name = ResourceLookup.GetString(796420539);
            // 
            // numericUpDownMinSignatures
            // 
            resources.ApplyResources(this.numericUpDownMinSignatures, ResourceLookup.GetString(796420525));
            this.numericUpDownMinSignatures.Name = ResourceLookup.GetString(796420525);
            // 
            // labelMinSignatures
            // 
            resources.ApplyResources(this.labelMinSignatures, ResourceLookup.GetString(796420486));
            this.labelMinSignatures.Name = ResourceLookup.GetString(796420486);
            // 
            // horizontalLine4
            // 
            resources.ApplyResources(this.horizontalLine4, ResourceLookup.GetString(796422035));
            this.horizontalLine4.Name = ResourceLookup.GetString(796422035);
            // 
            // horizontalLine2
            // 
            resources.ApplyResources(this.horizontalLine2, ResourceLookup.GetString(796420593));
            this.horizontalLine2.Name = ResourceLookup.GetString(796420593);
            // 
            // horizontalLine3
            // 
            resources.ApplyResources(this.horizontalLine3, ResourceLookup.GetString(796420587));
            this.horizontalLine3.Name = ResourceLookup.GetString(796420587);
            // 
            // horizontalLine1
            // 
            resources.ApplyResources(this.horizontalLine1, ResourceLookup.GetString(796422021));
            this.horizontalLine1.Name = ResourceLookup.GetString(796422021);
            // 
            // tabPageActuations
            // 
            this.tabPageActuations.Controls.Add(this.labelMaxActuations);
            this.tabPageActuations.Controls.Add(this.labelMinActuations);
            this.tabPageActuations.Controls.Add(this.numericUpDownMaxActuations);
            this.tabPageActuations.Controls.Add(this.numericUpDownMinActuations);
            this.tabPageActuations.Controls.Add(this.checkBoxRestrictOptions);
            this.tabPageActuations.Controls.Add(this.groupBoxRequiredActuations);
            this.tabPageActuations.Controls.Add(this.groupBoxAllowedActuations);
            this.tabPageActuations.Controls.Add(this.horizontalLine7);
            this.tabPageActuations.Controls.Add(this.horizontalLine6);
            this.formHelpProvider.SetHelpKeyword(this.tabPageActuations, ResourceLookup.GetString(796420573));
            resources.ApplyResources(this.tabPageActuations, ResourceLookup.GetString(796420137));
            this.tabPageActuations.Name = ResourceLookup.GetString(796420137);
            this.tabPageActuations.UseVisualStyleBackColor = true;
            // 
            // labelMaxActuations
            // 
            resources.ApplyResources(this.labelMaxActuations, ResourceLookup.GetString(796420125));
            this.labelMaxActuations.Name = ResourceLookup.GetString(796420125);
            // 
            // labelMinActuations
            // 
            resources.ApplyResources(this.labelMinActuations, ResourceLookup.GetString(796421534));
            this.labelMinActuations.Name = ResourceLookup.GetString(796421534);
            // 
            // numericUpDownMaxActuations
            // 
            resources.ApplyResources(this.numericUpDownMaxActuations, ResourceLookup.GetString(796420104));
            this.numericUpDownMaxActuations.Name = ResourceLookup.GetString(796420104);
            this.numericUpDownMaxActuations.ValueChanged += new EventHandler(this.numericUpDownMaxActuations_ValueChanged);
            // 
            // numericUpDownMinActuations
            // 
            resources.ApplyResources(this.numericUpDownMinActuations, ResourceLookup.GetString(796420193));
            this.numericUpDownMinActuations.Name = ResourceLookup.GetString(796420193);
            this.numericUpDownMinActuations.ValueChanged += new EventHandler(this.numericUpDownMinActuations_ValueChanged);
            // 
            // checkBoxRestrictOptions
            // 
            resources.ApplyResources(this.checkBoxRestrictOptions, ResourceLookup.GetString(796420186));
            this.checkBoxRestrictOptions.Name = ResourceLookup.GetString(796420186);
            this.checkBoxRestrictOptions.UseVisualStyleBackColor = true;
            this.checkBoxRestrictOptions.CheckedChanged += new EventHandler(this.checkBoxActuations_CheckedChanged);
            // 
            // groupBoxRequiredActuations
            // 
            this.groupBoxRequiredActuations.Controls.Add(this.buttonRemoveRequiredActuations);
            this.groupBoxRequiredActuations.Controls.Add(this.buttonAddRequiredActuations);
            this.groupBoxRequiredActuations.Controls.Add(this.listBoxRequiredActuations);
            resources.ApplyResources(this.groupBoxRequiredActuations, ResourceLookup.GetString(796420286));
            this.groupBoxRequiredActuations.Name = ResourceLookup.GetString(796420286);
            this.groupBoxRequiredActuations.TabStop = false;
            // 
            // buttonRemoveRequiredActuations
            // 
            resources.ApplyResources(this.buttonRemoveRequiredActuations, ResourceLookup.GetString(796420242));
            this.buttonRemoveRequiredActuations.Name = ResourceLookup.GetString(796420242);
            this.buttonRemoveRequiredActuations.UseVisualStyleBackColor = true;
            this.buttonRemoveRequiredActuations.Click += new EventHandler(this.RemoveRequiredActuations);
            // 
            // buttonAddRequiredActuations
            // 
            resources.ApplyResources(this.buttonAddRequiredActuations, ResourceLookup.GetString(796420234));
            this.buttonAddRequiredActuations.Name = ResourceLookup.GetString(796420234);
            this.buttonAddRequiredActuations.UseVisualStyleBackColor = true;
            this.buttonAddRequiredActuations.Click += new EventHandler(this.AddRequiredActuations);
            // 
            // listBoxRequiredActuations
            // 
            resources.ApplyResources(this.listBoxRequiredActuations, ResourceLookup.GetString(796420349));
            this.listBoxRequiredActuations.FormattingEnabled = true;
            this.listBoxRequiredActuations.Name = ResourceLookup.GetString(796420349);
            this.listBoxRequiredActuations.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxRequiredActuations.KeyDown += new KeyEventHandler(this.listBoxRequiredActuations_KeyDown);
            // 
            // groupBoxAllowedActuations
            // 
            this.groupBoxAllowedActuations.Controls.Add(this.listBoxAllowedActuations);
            this.groupBoxAllowedActuations.Controls.Add(this.buttonRemoveAllowedActuations);
            this.groupBoxAllowedActuations.Controls.Add(this.buttonAddAllowedActuations);
            resources.ApplyResources(this.groupBoxAllowedActuations, ResourceLookup.GetString(796420313));
            this.groupBoxAllowedActuations.Name = ResourceLookup.GetString(796420313);
            this.groupBoxAllowedActuations.TabStop = false;
            // 
            // listBoxAllowedActuations
            // 
            resources.ApplyResources(this.listBoxAllowedActuations, ResourceLookup.GetString(796420302));
            this.listBoxAllowedActuations.FormattingEnabled = true;
            this.listBoxAllowedActuations.Name = ResourceLookup.GetString(796420302);
            this.listBoxAllowedActuations.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxAllowedActuations.KeyDown += new KeyEventHandler(this.listBoxAllowedActuations_KeyDown);
            // 
            // buttonRemoveAllowedActuations
            // 
            resources.ApplyResources(this.buttonRemoveAllowedActuations, ResourceLookup.GetString(796420907));
            this.buttonRemoveAllowedActuations.Name = ResourceLookup.GetString(796420907);
            this.buttonRemoveAllowedActuations.UseVisualStyleBackColor = true;
            this.buttonRemoveAllowedActuations.Click += new EventHandler(this.RemoveAllowedActuations);
            // 
            // buttonAddAllowedActuations
            // 
            resources.ApplyResources(this.buttonAddAllowedActuations, ResourceLookup.GetString(796420892));
            this.buttonAddAllowedActuations.Name = ResourceLookup.GetString(796420892);
            this.buttonAddAllowedActuations.UseVisualStyleBackColor = true;
            this.buttonAddAllowedActuations.Click += new EventHandler(this.AddAllowedActuations);
            // 
            // horizontalLine7
            // 
            resources.ApplyResources(this.horizontalLine7, ResourceLookup.GetString(796420976));
            this.horizontalLine7.Name = ResourceLookup.GetString(796420976);
            // 
            // horizontalLine6
            // 
            resources.ApplyResources(this.horizontalLine6, ResourceLookup.GetString(796420970));
            this.horizontalLine6.Name = ResourceLookup.GetString(796420970);
            // 
            // tabPageAlerts
            // 
            this.tabPageAlerts.Controls.Add(this.buttonRemoveAlert);
            this.tabPageAlerts.Controls.Add(this.buttonModifyAlert);
            this.tabPageAlerts.Controls.Add(this.buttonAddAlert);
            this.tabPageAlerts.Controls.Add(this.listViewAlerts);
            this.formHelpProvider.SetHelpKeyword(this.tabPageAlerts, ResourceLookup.GetString(796420956));
            resources.ApplyResources(this.tabPageAlerts, ResourceLookup.GetString(796421028));
            this.tabPageAlerts.Name = ResourceLookup.GetString(796421028);
            this.tabPageAlerts.UseVisualStyleBackColor = true;
            // 
            // buttonRemoveAlert
            // 
            resources.ApplyResources(this.buttonRemoveAlert, ResourceLookup.GetString(796421012));
            this.buttonRemoveAlert.Name = ResourceLookup.GetString(796421012);
            this.buttonRemoveAlert.UseVisualStyleBackColor = true;
            this.buttonRemoveAlert.Click += new EventHandler(this.buttonRemoveAlert_Click);
            // 
            // buttonModifyAlert
            // 
            resources.ApplyResources(this.buttonModifyAlert, ResourceLookup.GetString(796421007));
            this.buttonModifyAlert.Name = ResourceLookup.GetString(796421007);
            this.buttonModifyAlert.UseVisualStyleBackColor = true;
            this.buttonModifyAlert.Click += new EventHandler(this.buttonModifyAlert_Click);
            // 
            // buttonAddAlert
            // 
            resources.ApplyResources(this.buttonAddAlert, ResourceLookup.GetString(796421116));
            this.buttonAddAlert.Name = ResourceLookup.GetString(796421116);
            this.buttonAddAlert.UseVisualStyleBackColor = true;
            this.buttonAddAlert.Click += new EventHandler(this.buttonAddAlert_Click);
            // 
            // listViewAlerts
            // 
            resources.ApplyResources(this.listViewAlerts, ResourceLookup.GetString(796421074));
            this.listViewAlerts.ClickedGroup = null;
            this.listViewAlerts.Columns.AddRange(new ColumnHeader[]
            {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3
            });
            this.listViewAlerts.EnabledCheckBoxes = true;
            this.listViewAlerts.FullRowSelect = true;
            this.listViewAlerts.Name = ResourceLookup.GetString(796421074);
            this.listViewAlerts.UseCompatibleStateImageBehavior = false;
            this.listViewAlerts.View = View.Details;
            this.listViewAlerts.DoubleClick += new EventHandler(this.listViewAlerts_RightDoubleClick);
            this.listViewAlerts.KeyDown += new KeyEventHandler(this.listViewAlerts_KeyDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, ResourceLookup.GetString(796421061));
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, ResourceLookup.GetString(796420665));
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, ResourceLookup.GetString(796420653));
            // 
            // tabPageHelp
            // 
            this.tabPageHelp.Controls.Add(this.checkBoxShowHelpAfterTransition);
            this.tabPageHelp.Controls.Add(this.horizontalLine8);
            this.tabPageHelp.Controls.Add(this.textAreaHelp);
            this.formHelpProvider.SetHelpKeyword(this.tabPageHelp, ResourceLookup.GetString(796420609));
            resources.ApplyResources(this.tabPageHelp, ResourceLookup.GetString(796420715));
            this.tabPageHelp.Name = ResourceLookup.GetString(796420715);
            this.tabPageHelp.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowHelpAfterTransition
            // 
            resources.ApplyResources(this.checkBoxShowHelpAfterTransition, ResourceLookup.GetString(796420693));
            this.checkBoxShowHelpAfterTransition.Checked = true;
            this.checkBoxShowHelpAfterTransition.CheckState = CheckState.Checked;
            this.checkBoxShowHelpAfterTransition.Name = ResourceLookup.GetString(796420693);
            this.checkBoxShowHelpAfterTransition.UseVisualStyleBackColor = true;
            // 
            // horizontalLine8
            // 
            resources.ApplyResources(this.horizontalLine8, ResourceLookup.GetString(796420795));
            this.horizontalLine8.Name = ResourceLookup.GetString(796420795);
            // 
            // textAreaHelp
            // 
            resources.ApplyResources(this.textAreaHelp, ResourceLookup.GetString(796420781));
            this.textAreaHelp.Name = ResourceLookup.GetString(796420781);
            // 
            // formHelpProvider
            // 
            this.formHelpProvider.SpecificHelpFilePath = null;
            // 
            // FrmDossierPathElement
            // 
            this.AcceptButton = this.buttonAccept;
            resources.ApplyResources(this, ResourceLookup.GetString(796421605));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.formHelpProvider.SetHelpKeyword(this, ResourceLookup.GetString(796421761));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceLookup.GetString(796420767);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormLoad);
            ((ISupportInitialize) this.pictureBoxType).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((ISupportInitialize) this.numericUpDownMinSignatures).EndInit();
            this.tabPageActuations.ResumeLayout(false);
            this.tabPageActuations.PerformLayout();
            ((ISupportInitialize) this.numericUpDownMaxActuations).EndInit();
            ((ISupportInitialize) this.numericUpDownMinActuations).EndInit();
            this.groupBoxRequiredActuations.ResumeLayout(false);
            this.groupBoxAllowedActuations.ResumeLayout(false);
            this.tabPageAlerts.ResumeLayout(false);
            this.tabPageHelp.ResumeLayout(false);
            this.tabPageHelp.PerformLayout();
            this.ResumeLayout(false);
        }

        private sealed partial class AlertListItem : ListViewItemWithEvents
        {
            /// <summary>
            /// The alert this row displays; GetPathElement and ModifySelectedAlert read it back
            /// through ProcedureAlert.
            /// </summary>
            private ProcedureAlertMessage procedureAlert;

            /// <summary>
            /// The alert is stored before UpdateSubItems runs, so the row is built from this alert.
            /// </summary>
            public AlertListItem(ProcedureAlertMessage procedureAlert)
            {
                this.procedureAlert = procedureAlert;
                this.UpdateSubItems();
            }
        }
    }
}
