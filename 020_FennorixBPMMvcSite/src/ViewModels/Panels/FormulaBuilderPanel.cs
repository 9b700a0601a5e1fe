/*
 * Builds a dialog panel for editing a formula made of two operands joined by an operator,
 * optionally filled from an existing FormulaOperationModel. AddFormGroups creates a formula group
 * and an equals-to group whose sub-groups hold the first operand, the operator, the second operand
 * and an equals sign. AddOperandProperties fills one operand sub-group with a value combo, a
 * hidden type, a transformation combo, start and length inputs, and a label. When a model is
 * given, it is serialized to JSON on the hidden Id property, and its return value seeds the hidden
 * function selector. Without a model, the values are empty or null.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.StepsConfig;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Steps.Configuration.Formula;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class FormulaBuilderPanel : BPMPanel
    {
        public FormulaBuilderPanel(FormulaOperationModel model = null)
        {
            this.AllowSave = true;
            this.PanelType = PanelType.DialogFlow;
            AddHeaderGroupName();
            AddHeaderProperty(Resources.FormulaExpressionBuilder);
            AddFormGroups();
            // Ordering counter starting at 1: Id gets 1, FunctionName 2 and ReturnItemType 3,
            // which leaves the counter at 4.
            var currentGroup = 1;
            //Id
            var idProperty = BPMPropertiesHelper.CreateProperty("Id", Qframework.Web.Mvc.Properties.Resources.Id, Constants.GROUP_FORMULA, currentGroup++, Qframework.Common.ItemScope.Hidden, model?.Id.ToString(), string.Empty);
            var functionsData = new List<SelectListItem>();
            var functionNameProp = Qframework.Web.Mvc.PropertiesHelper.CreateGenericSelectorProperty("FunctionName", string.Empty, Constants.GROUP_FORMULA, functionsData, currentGroup++, Qframework.Common.ItemScope.SolutionLevel, keysLabel: string.Empty, enableSorting: false, AllowEmptyValues: false, EmptyListMessage: string.Empty, mustReload: true, customClass: string.Empty);
            // The selector is hidden through a CSS class; its only option is added below,
            // depending on whether a model exists.
            functionNameProp.HtmlAttributes = new Dictionary<string, object>() { { "class", "hidden" } };
            if (model != null)
            {
                // The whole model is serialized into a "data" HTML attribute on the Id property,
                // so the complete formula is exposed as one JSON string on that element.
                var attributes = new Dictionary<string, object>() { { "data", JsonHelper.SerializeObject(model, DateParseHandling.DateTime).ToString() } };
                idProperty.HtmlAttributes = attributes;
                // The return value is both the selected value and the only list option, so the
                // selector holds exactly that value.
                functionNameProp.Value = model.ReturnValue.ToString();
                functionNameProp.ListOptions.Add(new SelectListItem { Value = model.ReturnValue.ToString(), Text = string.Empty });
            }
            else
            {
                functionNameProp.DefaultValue = string.Empty;
                // Without a model, the selector still gets one empty option and an empty default
                // value.
                functionNameProp.ListOptions.Add(new SelectListItem { Value = string.Empty, Text = string.Empty });
            }
            Properties.Add(idProperty);
            Properties.Add(functionNameProp);
            Properties.Add(BPMPropertiesHelper.CreateProperty("ReturnItemType", string.Empty, Constants.GROUP_FORMULA, currentGroup++, Qframework.Common.ItemScope.Hidden, model?.ReturnItemType.ToString(), string.Empty));

            //First Operand
            AddOperandProperties(Constants.GROUP_OPERAND_1, model?.FirstOperand, currentGroup);

            //Operator

            Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateComboBoxProperty(Constants.GROUP_OPERATOR, string.Empty, Constants.GROUP_OPERATOR, null, currentGroup++, Qframework.Common.ItemScope.NonVersionLevel, false, model?.Operator.ToString(), string.Empty, string.Empty));

            // Second Operand
            AddOperandProperties(Constants.GROUP_OPERAND_2, model?.SecondOperand, currentGroup);
            //Equals to special field
            var itemEquals = BPMPropertiesHelper.CreateProperty(Constants.GROUP_EQUALSTO, string.Empty, Constants.GROUP_EQUALSTO, currentGroup++);
            // AddOperandProperties receives currentGroup by value, so the counter advances only on
            // this path. After ReturnItemType it is 4, the first operand starts at 4, the operator
            // takes 4, the second operand starts at 5 and this equals property takes 5.
            itemEquals.HtmlAttributes = new Dictionary<string, object>() { { "class", "equals-box" } };
            Properties.Add(itemEquals);
        }

        /// <summary>
        /// The equals-to group sits at index 1, after the formula group. Its sub-group indexes 0 to
        /// 3 fix the order operand, operator, operand, equals sign. The GROUP_EQUALSTO key is used
        /// both for the top group and for its own last sub-group.
        /// </summary>
        private void AddFormGroups()
        {
            // Untitled group at index 0 that holds the hidden Id, the function selector and the
            // return type.
            Groups.Add(Constants.GROUP_FORMULA, new FormGroupModel(0, Constants.GROUP_FORMULA, string.Empty));
            Groups.Add(Constants.GROUP_EQUALSTO, new FormGroupModel(1, Constants.GROUP_EQUALSTO, Resources.EqualsTo, true, true) { SubGroups = new Dictionary<string, FormGroupModel>() {
                {Constants.GROUP_OPERAND_1, new FormGroupModel(0, Constants.GROUP_OPERAND_1, Resources.Operand, "HiddenOperand") {ShowExpanded=true } },
                { Constants.GROUP_OPERATOR, new FormGroupModel(1, Constants.GROUP_OPERATOR, Resources.Operator, "HiddenOperator") {ShowExpanded=true  } },
                { Constants.GROUP_OPERAND_2, new FormGroupModel(2, Constants.GROUP_OPERAND_2, Resources.Operand, "HiddenOperand") {ShowExpanded=true  } },
                { Constants.GROUP_EQUALSTO, new FormGroupModel(3, Constants.GROUP_EQUALSTO, string.Empty, "EqualSign"){  ShowBoxHeader=false,ShowExpanded=true} },

            }});
        }

        /// <summary>
        /// Adds an operand's six properties, all named with the group as prefix, using a local copy
        /// of the order counter that starts at currentGroup.
        /// </summary>
        private void AddOperandProperties(string group, Operand operand, int currentGroup)
        {
            // Shared upper bound for the start and length inputs.
            var maxValue = int.MaxValue;
            var itemValue = string.Empty;
            List<SelectListItem> functionNames = null;
            // The switch is on a nullable ItemType, so a null operand matches no case; itemValue
            // then stays empty and functionNames stays null.
            switch (operand?.ItemType)
            {
                // A static literal becomes the single, preselected option of the value combo, so
                // the combo can show it.
                case FormulaItemType.Static:
                    itemValue = operand.ItemValue;
                    functionNames = new List<SelectListItem>()
                    {
                        new SelectListItem()
                        {
                            Value=itemValue,
                            Text=itemValue,
                            Selected=true
                        }
                    };
                    break;
                // For a system item, the value is the name of the function enum and no list
                // options are supplied.
                case FormulaItemType.System:
                    var itemFunction = operand.ItemFunction;
                    itemValue = itemFunction.ToString();
                    break;
                // Field and StepField are handled alike, and both store the referenced item's id.
                case FormulaItemType.Field:
                case FormulaItemType.StepField:
                    itemValue = operand.ItemId.ToString();
                    break;
            }

            // The property name is the group string concatenated with itself.
            Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateComboBoxProperty(group + group, string.Empty, group, functionNames, currentGroup++, Qframework.Common.ItemScope.NonVersionLevel, false, itemValue, string.Empty, string.Empty));
            Properties.Add(BPMPropertiesHelper.CreateProperty(group + Constants.PROPERTY_TYPE, string.Empty, group, currentGroup++, Qframework.Common.ItemScope.Hidden, operand?.ItemType.ToString(), string.Empty));

            // Always one preselected option whose value and text are the operand function's name,
            // or null when there is no operand. The combo below passes null as its value, so the
            // selection comes only from this item's Selected flag.
            var transformations = new List<SelectListItem>() { new SelectListItem()
                {
                    Value=operand?.Function.ToString(),
                    Text=operand?.Function.ToString(),
                    Selected=true
                }
            };
            Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateComboBoxProperty(group + Constants.PROPERTY_FUNCTION, Resources.Transformation, group, transformations, currentGroup++, Qframework.Common.ItemScope.NonVersionLevel, false, null, string.Empty, string.Empty));
            // Start and length share the 0 to int.MaxValue bound and take null values when there
            // is no operand.
            Properties.Add(BPMPropertiesHelper.CreateNumericProperty(group + Constants.PROPERTY_START_INDEX, Resources.Start, group, currentGroup++, Qframework.Common.ItemScope.NonVersionLevel, 0, 0, maxValue, operand?.StartIndex, string.Empty, true));
            Properties.Add(BPMPropertiesHelper.CreateNumericProperty(group + Constants.PROPERTY_LENGTH, Resources.Length, group, currentGroup++, Qframework.Common.ItemScope.NonVersionLevel, 0, 0, maxValue, operand?.Length, string.Empty, true));
            var itemSpecialLabel = BPMPropertiesHelper.CreateProperty(group + Constants.PROPERTY_OPERAND, string.Empty, group, currentGroup++);
            itemSpecialLabel.HtmlAttributes = new Dictionary<string, object>() { { "class", "equals-box" } };
            Properties.Add(itemSpecialLabel);
        }
        public override string HeaderIconClass => Qframework.Common.Constants.PROPERTY_ICON_ASTYPE;

        public override string HeaderPropertyName => Qframework.Common.Constants.PROPERTY_VALUE_HEADER;

        public override string HeaderClass => Qframework.Common.Constants.PROPERTY_CLASS_HEADER;
        public override string ModuleName => typeof(FormulaBuilderPanel).Name;
    }
}
