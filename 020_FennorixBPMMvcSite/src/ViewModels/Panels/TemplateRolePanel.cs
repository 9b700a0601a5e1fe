/*
 * Builds the editing panel for a template role. The constructor sets the module, header and save
 * flags and creates three visible groups: general, member restrictions and presentation. It then
 * adds properties in order, using a shared running index for their positions. The role's rule
 * combo and its restrictions table are each wrapped in a complex checkbox. CreateRestrictionTable
 * builds that table and fills it with one row per stored restriction, looking each member up
 * through the backend. SetReadOnlyMode lowers every property to read scope and reduces the table
 * to plain name and rule columns with no actions.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    using Fennorix.BPM.Mvc.Actions;
    using Fennorix.BPM.Mvc.Models.CustomProperties;
    using Fennorix.BPM.Mvc.Models.SolutionTree;
    using Fennorix.BPM.Mvc.Site.Properties;
    using Qframework.Common;
    using Constants = Fennorix.BPM.Mvc.Site.Constants;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using Qframework.Web.Mvc.Site;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TemplateRolePanel : BPMPanel
    {
        public TemplateRolePanel(TemplateRoleModel model, bool isReadOnly, bool isNewElement)
        {
            // Only used by the tab-order numeric property below, where it is the third numeric
            // limit after two zeros.
            int textAreaMaxCharacters = 100;
            this.HeaderPropertyName = Constants.NAME_PROPERTY;
            this.ModuleName = Constants.TEMPLATE_ROLE_CORE;
            this.HeaderIconClass = Constants.TEMPLATE_ROLE_ICON_CLASS;

            this.AllowSave = !isReadOnly;
            // The non-short-circuit & on two bools gives true only for an editable panel showing a
            // new role.
            this.AllowSaveAndClean = !isReadOnly & isNewElement;

            this.AddHeaderGroupName();
            this.AddGeneralGroupName(Resources.General, true);
            // The restrictions group is order 1 and starts expanded; the presentation group is
            // order 2 and starts collapsed. Both can be toggled.
            this.AddGroup(Constants.RESTRICT_MEMBER_SELECTION_CORE, 1, Resources.Restrictions, initiallyCollapsed: false, allowGroupToggle: true, highlightHeader: false, showHeader: true);
            this.AddGroup(Constants.PRESENTATION_GROUP_CORE, 2, Resources.Presentation, initiallyCollapsed: true, allowGroupToggle: true, highlightHeader: false, showHeader: true);

            // Positions trace as: id 0, description 1, container 2, members 3, multi-user 4, rule
            // combo 5, rule checkbox 6, restriction table 7, restriction checkbox 8, label 9, tab
            // order 10, tooltip 11.
            int index = 0;

            this.AddHeaderProperty(model.Name);
            this.AddIdProperty(model.Id, index++);
            this.AddDescriptionProperty(model.Description, index++);
            this.AddContainerProperty(model.ContainerId, index++);
            // The member selector accepts several members only when the role is multi-user, and it
            // is tied to the role through its id.
            this.Properties.Add(
                BPMPropertiesHelper.CreateRoleMemberSelectorProperty(
                    name: Constants.PROPERTY_MEMBER_CORE,
                    label: $"{Resources.RoleMembers}:",
                    group: Constants.PROPERTIES_GENERAL_GROUP,
                    values: model.Members,
                    position: index++,
                    scope: ItemScope.Edit,
                    showCheckBoxInHeader: true,
                    editable: true,
                    allowMultipleItems: model.IsMultiUser,
                    templateRoleId: model.Id));

            this.Properties.Add(
                PropertiesHelper.CreateBooleanProperty(
                Constants.IS_MULTI_USER_CORE,
                Resources.IsMultiUser,
                Constants.PROPERTIES_GENERAL_GROUP,
                index++,
                ItemScope.Edit,
                model.IsMultiUser));

            List<System.Web.Mvc.SelectListItem> templateRoleRuleList = new List<System.Web.Mvc.SelectListItem>();

            // The rule options read their texts from the framework's resource set. The model's
            // current rule is passed in both value slots, and TemplateRoleRule.All is passed as a
            // further argument.
            Qframework.Web.Mvc.CommonsHelper.FillSelectListItemListWithEnumerator(
                Qframework.Common.Properties.Resources.ResourceManager,
                templateRoleRuleList,
                model.Rule,
                model.Rule,
                TemplateRoleRule.All);

            PropertyModel templateRoleRuleSelector =
                PropertiesHelper.CreateComboBoxProperty(
                    Constants.RULE_CORE,
                    Resources.Rule,
                    Constants.PROPERTIES_GENERAL_GROUP,
                    templateRoleRuleList,
                    index++,
                    ItemScope.Edit,
                    false,
                    model.Rule.ToString(),
                    string.Empty,
                    string.Empty);

            // The combo is shown inside the apply-rule checkbox, whose own label stands in for the
            // combo's.
            templateRoleRuleSelector.RenderLabel = false;

            BPMComplexCheckboxModel ruleCheckBox = BPMPropertiesHelper.CreateComplexCheckBoxProperty(
                name: Constants.APPLY_RULE_CORE,
                label: Resources.ApplyRule,
                group: Constants.PROPERTIES_GENERAL_GROUP,
                position: index++,
                scope: ItemScope.Edit,
                mandatory: false,
                readOnly: false,
                subcomponent: templateRoleRuleSelector,
                disabled: false,
                useCamelCase: true,
                mandatoryAllowValue: true);
            // The checkbox value is "True" for any rule other than All, and "False" when the role
            // applies to all.
            ruleCheckBox.Value = (model.Rule != TemplateRoleRule.All).ToString();

            this.Properties.Add(ruleCheckBox);

            // index is passed by ref because the table takes position 7 inside
            // CreateRestrictionTable, and the restriction checkbox must get the following value,
            // 8.
            TablePropertyModel memberRestrictionTable =
                CreateRestrictionTable(
                model: model,
                index: ref index,
                group: Constants.RESTRICT_MEMBER_SELECTION_CORE);

            BPMComplexCheckboxModel restrictionCheckBox = BPMPropertiesHelper.CreateComplexCheckBoxProperty(
                name: Constants.RESTRICTIONS_CORE,
                label: Resources.RestrictsMemberSelection,
                group: Constants.RESTRICT_MEMBER_SELECTION_CORE,
                position: index++,
                scope: ItemScope.Edit,
                mandatory: false,
                readOnly: false,
                subcomponent: memberRestrictionTable,
                disabled: false,
                useCamelCase: true,
                mandatoryAllowValue: true);

            // RestrictsMemberSelection decides only the checkbox state; the table rows are filled
            // from model.Restrictions whatever this flag is.
            restrictionCheckBox.Value = model.RestrictsMemberSelection.ToString();
            // When the checkbox blocks its subcomponent, the table is hidden instead of being
            // shown read-only.
            restrictionCheckBox.HideSubcomponentOnBlock = true;
            restrictionCheckBox.ShowBlockedSubComponentReadOnly = false;

            this.Properties.Add(restrictionCheckBox);

            this.Properties.Add(
                BPMPropertiesHelper.CreateProperty(
                Constants.LABEL_PROPERTY_CORE,
                $"{Resources.Label}:",
                Constants.PRESENTATION_GROUP_CORE,
                index++,
                ItemScope.Edit,
                model.Label,
                Resources.LabelDescription));

            // The tab order is the only property with Mandatory scope, and its value comes from
            // model.TabOrder.
            this.Properties.Add(BPMPropertiesHelper.CreateNumericProperty(
                                Constants.TAB_ORDER_CORE,
                                $"{Resources.TabOrder}:",
                                Constants.PRESENTATION_GROUP_CORE,
                                index++,
                                ItemScope.Mandatory,
                                0,
                                0,
                                textAreaMaxCharacters,
                                model.TabOrder,
                                Resources.TabOrderDescription,
                                true));

            this.Properties.Add(
                BPMPropertiesHelper.CreateTextAreaProperty(
                Constants.TOOL_TIP_PROPERTY_CORE,
                $"{Resources.ToolTip}:",
                Constants.PRESENTATION_GROUP_CORE,
                index++,
                ItemScope.Edit,
                value: model.ToolTip,
                Resources.ToolTipDescription));
        }

        /// <summary>
        /// Builds the restriction table with a hidden id column, a checkbox column, an editable
        /// member-name combo column and an editable rule combo column. It sets the add and remove
        /// actions and converts model.Restrictions into rows. index is advanced once for the
        /// table's own position.
        /// </summary>
        private TablePropertyModel CreateRestrictionTable(
            TemplateRoleModel model,
            ref int index,
            string group)
        {
            var memberRestrictionTable =
            BPMPropertiesHelper.CreateTableProperty(
                Constants.RESTRICT_MEMBER_SELECTION_CORE,
                $"{Resources.Restrictions}:",
                group,
                index++,
                ItemScope.Edit);

            // The unique id field matches the hidden id column and the Constants.ID key written
            // into each row.
            memberRestrictionTable.UniqueId = Constants.ID;
            memberRestrictionTable.RenderLabel = false;
            memberRestrictionTable.ShowCheckBoxInHeader = true;
            memberRestrictionTable.EnableDoubleClickForDefaultAction = false;

            //columns
            memberRestrictionTable.Columns.Add(
                new ColumnModel
                {
                    Field = Constants.ID,
                    Visible = false
                });

            memberRestrictionTable.Columns.Add(
            new ColumnModel
            {
                Field = Constants.CHECKED_CORE,
                Checkbox = true,
                Width = "50px",
                Align = "center",
                Sortable = false
            });

            memberRestrictionTable.Columns.Add(
                new ColumnModel
                {
                    Field = Constants.NAME_PROPERTY,
                    Title = Qframework.Web.Mvc.Properties.Resources.Name,
                    Editable = new EditableColumnModelExtension
                    {
                        Type = Constants.COMBOBOX_CORE,
                        Display = $"{ModuleName}-componentConfiguration.{Constants.SEARCH_MEMBER}",
                        SelectTextOnShow = false
                    }
                });

            List<System.Web.Mvc.SelectListItem> memberRestrictionRuleList =
                new List<System.Web.Mvc.SelectListItem>();

            // Fills the restriction rule options from the enum using the Fennorix resource set,
            // with AllowLimited as the default and the selected value.
            Qframework.Web.Mvc.CommonsHelper.FillSelectListItemListWithEnumerator(
                Fennorix.Common.Properties.Resources.ResourceManager,
                memberRestrictionRuleList,
                Fennorix.Common.TemplateRoleMemberRestrictionRule.AllowLimited,
                Fennorix.Common.TemplateRoleMemberRestrictionRule.AllowLimited);

            memberRestrictionTable.Columns.Add(
                new ColumnModel
                {
                    Field = Constants.RULE_CORE,
                    Title = Resources.Rule,
                    Editable = new EditableColumnModelExtension
                    {
                        Type = Constants.COMBOBOX_CORE,
                        Source = memberRestrictionRuleList,
                        SelectTextOnShow = false
                    }
                });

            // Add sits in the no-batch action set and is kept always. Remove sits in the batch
            // action set and is not kept always.
            memberRestrictionTable.CustomActions =
            new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    Constants.NO_BATCH_ACTION_SETTINGS_CORE,
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                             Constants.ADD_CORE,
                             new ItemActionModel
                             {
                                 IconClass = Constants.EDIT_ICON_CLASS_CORE,
                                 type = ItemActionType.AddSpecificItem,
                                 Name = Constants.ADD_CORE,
                                 Description = Resources.Add,
                                 AppliesToOnlyOne = false,
                                 KeepAlways = true
                             }
                        }
                    }
                },

                {
                    Constants.BATCH_ACTION_SETTINGS_CORE,
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            Constants.REMOVE_CORE,
                            new ItemActionModel
                            {
                                IconClass = Constants.REMOVE_ICON_CLASS_CORE,
                                type = ItemActionType.AddSpecificItem,
                                Name = Constants.REMOVE_CORE,
                                Description = Resources.Delete,
                                AppliesToOnlyOne = false,
                                KeepAlways = false
                            }
                        }
                    }
                }
            };

            var dataListItems = new List<Dictionary<string, object>>();
            var templateRoleRestrictions = new List<JsonValueTextViewModel>();

            // A null Restrictions list produces an empty table and leaves DefaultValue as the
            // factory set it.
            if (model.Restrictions != null)
            {
                // Row ids start at 1 and count up in list order, e.g. three restrictions get ids
                // 1, 2 and 3.
                int templateRoleIndex = 1;
                foreach (TemplateRoleMemberRestrictionModel templateRoleRestrictionModel in model.Restrictions)
                {
                    // Makes one backend call per restriction to get the member's security type and
                    // description.
                    SimpleSecurityMemberModel securityMemberModel =
                    BackendActions.Instance.GetSecurityMember(templateRoleRestrictionModel.Member.Id);

                    // The cell value is the member id and the member's security type joined by
                    // Constants.SLASH. The same string goes into both the row and the value/text
                    // pair, so the two stay matched.
                    string value = $"{templateRoleRestrictionModel.Member.Id.ToString()}{Constants.SLASH}{securityMemberModel.SecurityMemberType.ToString()}";
                    string name = SecurityMemberViewHelper.GetMemberDescriptionBySimpleMember(securityMemberModel, false);

                    templateRoleRestrictions.Add(
                        new JsonValueTextViewModel
                        {
                            Value = value,
                            Text = name
                        });

                    dataListItems.Add(
                        new Dictionary<string, object>
                        {
                            {
                                Constants.ID,
                                templateRoleIndex
                            },
                            {
                                Constants.NAME_PROPERTY,
                                value
                            },
                            {
                                Constants.RULE_CORE,
                                templateRoleRestrictionModel.Rule.ToString()
                            }
                        });

                    ++templateRoleIndex;
                }
            }

            memberRestrictionTable.DataList = dataListItems;

            if (dataListItems.Count > 0)
            {
                // Only when rows exist is the list of value/text pairs serialized, without camel
                // casing, into DefaultValue, so each stored value has its description text with
                // it.
                memberRestrictionTable.DefaultValue = JsonHelper.SerializeObjectWithoutCamel(templateRoleRestrictions, Newtonsoft.Json.DateParseHandling.DateTime).ToString();
            }

            return memberRestrictionTable;
        }

        /// <summary>
        /// Turns off both save flags and lowers to read scope every property whose scope is greater
        /// than Read. Properties with a lower scope keep theirs.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            base.AllowSave = false;
            base.AllowSaveAndClean = false;

            foreach (PropertyModel propertyModel in this.Properties)
            {
                if (propertyModel.Scope > ItemScope.Read)
                {
                    propertyModel.Scope = ItemScope.Read;
                }

                // A complex checkbox's subcomponent is forced to read scope whatever its scope was
                // before.
                if (propertyModel is BPMComplexCheckboxModel)
                {
                    PropertyModel subComponentProperty = (propertyModel as BPMComplexCheckboxModel).Subcomponent;

                    subComponentProperty.Scope = ItemScope.Read;

                    // For the restriction table, all actions are removed and the columns are
                    // rebuilt. The hidden id column, the checkbox column and both editors are
                    // dropped, leaving plain Name and Rule columns.
                    if (subComponentProperty is TablePropertyModel)
                    {
                        (subComponentProperty as TablePropertyModel).CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();

                        TablePropertyModel subComponentTable = subComponentProperty as TablePropertyModel;

                        subComponentTable.Columns.Clear();

                        subComponentTable.Columns.Add(
                            new ColumnModel
                            {
                                Field = Constants.NAME_PROPERTY,
                                Title = Qframework.Web.Mvc.Properties.Resources.Name
                            });

                        // The read-only rule column shows its values through the restriction-rule
                        // formatter instead of a combo editor.
                        subComponentTable.Columns.Add(
                            new ColumnModel
                            {
                                Field = Constants.RULE_CORE,
                                Title = Resources.Rule,
                                Formatter = Constants.TEMPLATE_ROLE_RESTRICTIONS_FORMATTER_CORE
                            });
                    }
                }
            }
        }
    }
}
