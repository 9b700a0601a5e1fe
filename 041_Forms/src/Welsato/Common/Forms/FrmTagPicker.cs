/*
 * A modal dialog that builds a tag: the user picks a tag type in a combo box, then a tag from a
 * list, and the generated text appears in a read-only box. On load, the combo box is filled from
 * the allowed tag types and the first one is selected. The list is then filled for that type.
 * Changing the type clears the list and refills it with typed items. Each item's value holds the
 * tag enum, or the field Guid for attributes, and its image key picks an icon. Selecting an item
 * passes the type and a string to TagHelper.GenerateTag. After OK, the caller reads GeneratedTag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common;
using Qframework.Common.Forms;
using Welsato.Common.Properties;

namespace Welsato.Common.Forms
{
   public class FrmTagPicker : Form
   {
      /// <summary>
      /// Supplies IdsToNames, the source of the attribute list.
      /// </summary>
      private TagHelper m_TagHelper;
      /// <summary>
      /// The types offered in the combo box, in this order; the first one is preselected on load.
      /// </summary>
      private TagType[] m_AllowedTagTypes;

      private System.ComponentModel.IContainer components;
      private Button btnOK;
      private Button btnCancel;
      private HorizontalLine horizontalLine1;
      private TextBox m_TagBox;
      private Label lblGeneratedTag;
      private HorizontalLine horizontalLine2;
      private ListViewWithClickableGroups lvTags;
      private ColumnHeader colTagName;
      private Label lblTags;
      private ComboBox cbTagType;
      private Label lblTagType;
      private ImageList imlTags;

      public FrmTagPicker(TagHelper tagHelper)
      {
         InitializeComponent();

         m_TagHelper = tagHelper;
         // The default set leaves out ActuationTemplate, so actuation tags are listed only when a
         // caller passes that type explicitly.
         m_AllowedTagTypes = new TagType[] { TagType.Dossier, TagType.Attribute, TagType.Procedure, TagType.Node, TagType.Misc };
      }

      /// <summary>
      /// Chains to the first constructor so the controls exist, then replaces the default types.
      /// The array must hold at least one type, because Load selects index 0.
      /// </summary>
      public FrmTagPicker(TagHelper tagHelper, params TagType[] allowedTagTypes)
         : this(tagHelper)
      {
         m_AllowedTagTypes = allowedTagTypes;
      }

      void FrmTagPicker_Load(object sender, System.EventArgs e)
      {
         foreach (TagType tagType in m_AllowedTagTypes)
         {
            cbTagType.Items.Add(new ListBoxItem<TagType>(GlobalizationHelper.GetFriendlyName(tagType, Resources.ResourceManager), tagType));
         }
         cbTagType.SelectedIndex = 0;

         // Calls the handler directly so the list matches the preselected type. The handler clears
         // the list first, so running it again does not duplicate items.
         cbTagType_SelectedIndexChanged(null, EventArgs.Empty);
      }

      /// <summary>
      /// The cast relies on every combo item being a ListBoxItem&lt;TagType&gt;, as Load adds them.
      /// </summary>
      void cbTagType_SelectedIndexChanged(object sender, EventArgs e)
      {
         lvTags.Items.Clear();

         switch (((ListBoxItem<TagType>)cbTagType.SelectedItem).Value)
         {
            case TagType.Dossier:
               listDossierTags();
               break;
            case TagType.Procedure:
               listProcedureTags();
               break;
            case TagType.ActuationTemplate:
               listActuationTags();
               break;
            case TagType.Node:
               listNodeTags();
               break;
            case TagType.Attribute:
               listAttributes();
               break;
            // Misc lands here, as does any type without its own case.
            default:
               listMiscTags();
               break;
         }
      }

      private void listMiscTags()
      {
         // BeginUpdate and EndUpdate suppress repainting while items are added, so the list
         // redraws once.
         lvTags.BeginUpdate();

         lvTags.Items.Add(new ListViewItemWithEvents<MiscTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(MiscTag.CurrentUserId, Resources.ResourceManager) }, MiscTag.CurrentUserId, "UserId"));

         // The third argument is the icon key from imlTags; the date tag shares the UserId icon.
         lvTags.Items.Add(new ListViewItemWithEvents<MiscTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(MiscTag.Date, Resources.ResourceManager) }, MiscTag.Date, "UserId"));

         lvTags.EndUpdate();
      }

      private void listNodeTags()
      {
         lvTags.BeginUpdate();

         lvTags.Items.Add(new ListViewItemWithEvents<NodeTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(NodeTag.CurrentAssignee, Resources.ResourceManager) }, NodeTag.CurrentAssignee, "CurrentAssignee"));

         lvTags.EndUpdate();
      }

      private void listProcedureTags()
      {
         lvTags.BeginUpdate();

         lvTags.Items.Add(new ListViewItemWithEvents<ProcedureTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(ProcedureTag.ConnectionString, Resources.ResourceManager) }, ProcedureTag.ConnectionString, "ConnectionString"));
         lvTags.Items.Add(new ListViewItemWithEvents<ProcedureTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(ProcedureTag.DataModelFile, Resources.ResourceManager) }, ProcedureTag.DataModelFile, "ConnectionString"));

         lvTags.EndUpdate();
      }

      private void listActuationTags()
      {
         lvTags.BeginUpdate();

         lvTags.Items.Add(new ListViewItemWithEvents<ActuationTemplateTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(ActuationTemplateTag.KeyTextValue, Resources.ResourceManager) }, ActuationTemplateTag.KeyTextValue, "KeyTextValue"));

         lvTags.Items.Add(new ListViewItemWithEvents<ActuationTemplateTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(ActuationTemplateTag.Id, Resources.ResourceManager) }, ActuationTemplateTag.Id, "KeyTextValue"));

         lvTags.EndUpdate();
      }

      private void listDossierTags()
      {
         lvTags.BeginUpdate();

         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.DossierId, Resources.ResourceManager) }, DossierTag.DossierId, "DossierID"));
         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.Subject, Resources.ResourceManager) }, DossierTag.Subject, "DossierID"));
         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.StartDateTime, Resources.ResourceManager) }, DossierTag.StartDateTime, "DossierID"));
         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.DueDateTime, Resources.ResourceManager) }, DossierTag.DueDateTime, "DossierID"));
         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.DossierNumber, Resources.ResourceManager) }, DossierTag.DossierNumber, "DossierID"));
         lvTags.Items.Add(new ListViewItemWithEvents<DossierTag>(
            new string[] { GlobalizationHelper.GetFriendlyName(DossierTag.CreatorName, Resources.ResourceManager) }, DossierTag.CreatorName, "DossierID"));

         lvTags.EndUpdate();
      }

      private void listAttributes()
      {
         lvTags.BeginUpdate();

         // Attributes are sorted by display name. Each item keeps the field Guid as its value and
         // uses the FieldID icon.
         foreach (KeyValuePair<Guid, string> prop in m_TagHelper.IdsToNames.ToList().OrderBy(f => f.Value))
         {
            lvTags.Items.Add(new ListViewItemWithEvents<Guid>(new string[] { prop.Value }, prop.Key, "FieldID"));
         }

         lvTags.EndUpdate();
      }

      void lvTags_SelectedIndexChanged(object sender, EventArgs e)
      {
         // With no selection the box is reset to an empty string, so GeneratedTag becomes empty.
         string generatedTag = string.Empty;

         if (lvTags.SelectedItems.Count > 0)
         {
            TagType tagType = ((ListBoxItem<TagType>)cbTagType.SelectedItem).Value;
            ListViewItem lvItem = lvTags.SelectedItems[0];

            // Each cast must match the item type that the list filler for the current tag type
            // created. A mismatch would throw InvalidCastException.
            switch (tagType)
            {
               case TagType.Procedure:
                  generatedTag = TagHelper.GenerateTag(tagType, ((ListViewItemWithEvents<ProcedureTag>)lvItem).Value.ToString());
                  break;
               case TagType.ActuationTemplate:
                  generatedTag = TagHelper.GenerateTag(tagType, ((ListViewItemWithEvents<ActuationTemplateTag>)lvItem).Value.ToString());
                  break;
               case TagType.Dossier:
                  generatedTag = TagHelper.GenerateTag(tagType, ((ListViewItemWithEvents<DossierTag>)lvItem).Value.ToString());
                  break;
               case TagType.Node:
                  generatedTag = TagHelper.GenerateTag(tagType, ((ListViewItemWithEvents<NodeTag>)lvItem).Value.ToString());
                  break;
               case TagType.Misc:
                  generatedTag = TagHelper.GenerateTag(tagType, ((ListViewItemWithEvents<MiscTag>)lvItem).Value.ToString());
                  break;
               default:
                  // Attribute items take this branch and pass their display text rather than their
                  // Guid. For example, an item shown as "Amount" gives GenerateTag(Attribute,
                  // "Amount").
                  generatedTag = TagHelper.GenerateTag(tagType, lvItem.Text);
                  break;
            }
         }

         m_TagBox.Text = generatedTag;
      }

      void btnOK_Click(object sender, System.EventArgs e)
      {
         DialogResult = DialogResult.OK;
         Close();
      }

      /// <summary>
      /// Returns whatever the last selection produced. It is hidden from the designer and the
      /// property grid, so it is never serialized into designer code.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string GeneratedTag => m_TagBox.Text;

      void btnCancel_Click(object sender, System.EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         Close();
      }

      /// <summary>
      /// Double-clicking a selected item accepts the dialog just as OK does. The check skips
      /// double-clicks that leave nothing selected.
      /// </summary>
      private void lvTags_DoubleClick(object sender, EventArgs e)
      {
         if (lvTags.SelectedItems.Count > 0)
         {
            btnOK_Click(sender, e);
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The image key names set on imlTags must match the keys the list fillers pass, or those
      /// items show no icon.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmTagPicker));
         btnOK = new Button();
         btnCancel = new Button();
         horizontalLine1 = new HorizontalLine();
         m_TagBox = new TextBox();
         lblGeneratedTag = new Label();
         horizontalLine2 = new HorizontalLine();
         lvTags = new ListViewWithClickableGroups();
         colTagName = new ColumnHeader();
         imlTags = new ImageList(components);
         lblTags = new Label();
         cbTagType = new ComboBox();
         lblTagType = new Label();
         SuspendLayout();
         // 
         // btnOK
         // 
         resources.ApplyResources(btnOK, "btnOK");
         btnOK.Name = "btnOK";
         btnOK.UseVisualStyleBackColor = true;
         btnOK.Click += new EventHandler(btnOK_Click);
         // 
         // btnCancel
         // 
         resources.ApplyResources(btnCancel, "btnCancel");
         btnCancel.DialogResult = DialogResult.Cancel;
         btnCancel.Name = "btnCancel";
         btnCancel.UseVisualStyleBackColor = true;
         btnCancel.Click += new EventHandler(btnCancel_Click);
         // 
         // horizontalLine1
         // 
         resources.ApplyResources(horizontalLine1, "horizontalLine1");
         horizontalLine1.Name = "horizontalLine1";
         // 
         // m_TagBox
         // 
         resources.ApplyResources(m_TagBox, "m_TagBox");
         m_TagBox.Name = "m_TagBox";
         m_TagBox.ReadOnly = true;
         // 
         // lblGeneratedTag
         // 
         resources.ApplyResources(lblGeneratedTag, "lblGeneratedTag");
         lblGeneratedTag.Name = "lblGeneratedTag";
         // 
         // horizontalLine2
         // 
         resources.ApplyResources(horizontalLine2, "horizontalLine2");
         horizontalLine2.Name = "horizontalLine2";
         // 
         // lvTags
         // 
         lvTags.ClickedGroup = null;
         lvTags.Columns.AddRange(new ColumnHeader[] { colTagName });
         lvTags.EnabledCheckBoxes = true;
         lvTags.FullRowSelect = true;
         lvTags.HeaderStyle = ColumnHeaderStyle.None;
         resources.ApplyResources(lvTags, "lvTags");
         lvTags.MultiSelect = false;
         lvTags.Name = "lvTags";
         lvTags.ShowGroups = false;
         lvTags.SmallImageList = imlTags;
         lvTags.UseCompatibleStateImageBehavior = false;
         lvTags.View = View.Details;
         lvTags.SelectedIndexChanged += new EventHandler(lvTags_SelectedIndexChanged);
         lvTags.DoubleClick += new EventHandler(lvTags_DoubleClick);
         // 
         // colTagName
         // 
         resources.ApplyResources(colTagName, "colTagName");
         // 
         // imlTags
         // 
         imlTags.ImageStream = (ImageListStreamer)resources.GetObject("imlTags.ImageStream");
         imlTags.TransparentColor = Color.Transparent;
         imlTags.Images.SetKeyName(0, "DossierID");
         imlTags.Images.SetKeyName(1, "FieldID");
         imlTags.Images.SetKeyName(2, "ConnectionString");
         imlTags.Images.SetKeyName(3, "CurrentAssignee");
         imlTags.Images.SetKeyName(4, "UserId");
         imlTags.Images.SetKeyName(5, "KeyTextValue");
         // 
         // lblTags
         // 
         resources.ApplyResources(lblTags, "lblTags");
         lblTags.Name = "lblTags";
         // 
         // cbTagType
         // 
         cbTagType.DropDownStyle = ComboBoxStyle.DropDownList;
         cbTagType.FormattingEnabled = true;
         resources.ApplyResources(cbTagType, "cbTagType");
         cbTagType.Name = "cbTagType";
         cbTagType.SelectedIndexChanged += new EventHandler(cbTagType_SelectedIndexChanged);
         // 
         // lblTagType
         // 
         resources.ApplyResources(lblTagType, "lblTagType");
         lblTagType.Name = "lblTagType";
         // 
         // FrmTagPicker
         // 
         AcceptButton = btnOK;
         resources.ApplyResources(this, "$this");
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = SystemColors.Window;
         CancelButton = btnCancel;
         Controls.Add(horizontalLine1);
         Controls.Add(m_TagBox);
         Controls.Add(lblGeneratedTag);
         Controls.Add(horizontalLine2);
         Controls.Add(lvTags);
         Controls.Add(lblTags);
         Controls.Add(cbTagType);
         Controls.Add(lblTagType);
         Controls.Add(btnCancel);
         Controls.Add(btnOK);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         HelpButton = true;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "FrmTagPicker";
         ShowIcon = false;
         ShowInTaskbar = false;
         Load += new EventHandler(FrmTagPicker_Load);
         ResumeLayout(false);
         PerformLayout();
      }
   }

  
}
