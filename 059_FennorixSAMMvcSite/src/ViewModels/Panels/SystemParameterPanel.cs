/*
 * Builds the edit form for one system parameter. It adds a read-only name, then a complex checkbox
 * for UseDefaultValue whose subcomponent edits the value, with the editor chosen by DataType.
 * After that come a read-only description and hidden Name and DefaultValue fields. The editor
 * starts with the default value when UseDefaultValue is set and with ParameterValue otherwise.
 * SetReadOnlyMode can run after construction to lower every scope, including the subcomponent's,
 * and relies on the checkbox property the constructor adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.Mvc.Helpers;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Models;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Constants = Fennorix.Common.Constants;
using Qframework.Common.ExGlobalization;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Models;
using Resources = Qframework.Web.Mvc.Properties.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class SystemParameterPanel : SAMPanel
    {
        /// <summary>
        /// systemParameter must not be null; its Name, DataType, values and Configuration are all
        /// read here.
        /// </summary>
        public SystemParameterPanel(SystemParameterModel systemParameter)
        {
            AllowSave = true;
            PanelType = PanelType.Form;
            AddHeaderGroupName();
            AddGeneralGroupName(string.Empty, true);

            // Each visible property takes the next index: the checkbox gets 0, its subcomponent 1
            // and Information 2. Hidden fields use 0.
            var index = 0;

            // The display name is looked up in the site resources by the technical name;
            // ResourceManager.GetString returns null when no such key exists.
            AddNameProperty(Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager.GetString(systemParameter.Name), ItemScope.Readonly, Constants.SystemParameters.DisplayName);

            var useDefaultValueProperty = PropertiesHelper
                                            .CreateComplexCheckBoxProperty(Constants.SystemParameters.UseDefaultValue,
                                                                           Fennorix.SAM.Mvc.Site.Properties.Resources.UseDefaultValue,
                                                                           Constants.BusinessEntityClassName.SystemParameter,
                                                                           index++,
                                                                           ItemScope.Edit,
                                                                           false,
                                                                           systemParameter.UseDefaultValue,
                                                                           null,
                                                                           false,
                                                                           true);

            // For example, with UseDefaultValue true, DefaultValue "10" and ParameterValue "12",
            // the editor starts with "10".
            var value = systemParameter.UseDefaultValue ? systemParameter.DefaultValue : systemParameter.ParameterValue;
            
            // Each branch attaches exactly one editor as the checkbox's subcomponent, and every
            // editor uses DefaultValue as its field name.
            switch(systemParameter.DataType)
            {
                case SystemParameterDataType.Bool:
                    // The option values are bool.TrueString and bool.FalseString ("True" and
                    // "False"), and the current value string is passed in for the radio selection.
                    var checkboxItems = new List<SelectListItem>
                    {
                        new SelectListItem { Text = Qframework.Common.Properties.Resources.True, Value = bool.TrueString },
                        new SelectListItem { Text = Qframework.Common.Properties.Resources.False, Value = bool.FalseString }
                    };

                    useDefaultValueProperty.Subcomponent = PropertiesHelper.CreateRadioButtonProperty(Constants.SystemParameters.DefaultValue,
                                                                                      Fennorix.SAM.Mvc.Site.Properties.Resources.CustomValue,
                                                                                      Constants.BusinessEntityClassName.SystemParameter,
                                                                                      checkboxItems,
                                                                                      index++,
                                                                                      ItemScope.Create,
                                                                                      value);


                    break;
                case SystemParameterDataType.Float:
                    // An empty or null value gives a blank numeric editor. Otherwise the string is
                    // parsed with the invariant culture, so "1.5" becomes 1.5 on any server
                    // culture, and text that is not a number throws FormatException.
                    useDefaultValueProperty.Subcomponent = PropertiesHelper.CreateNumericProperty(Constants.SystemParameters.DefaultValue,
                                                                                   Fennorix.SAM.Mvc.Site.Properties.Resources.CustomValue,
                                                                                   Constants.BusinessEntityClassName.SystemParameter,
                                                                                   index++,
                                                                                   ItemScope.Create,
                                                                                   0,
                                                                                   0,
                                                                                   null,
                                                                                   string.IsNullOrEmpty(value) ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture));


                    break;
                case SystemParameterDataType.File:
                    // Configuration holds JSON for the uploader settings and is deserialized with
                    // type-name handling turned off.
                    var fileUploader = JsonHelper.DeserializeObject<FileConfigurationModel>(systemParameter.Configuration, TypeNameHandling.None, DateParseHandling.DateTime);
                    useDefaultValueProperty.Subcomponent = PropertiesHelper.CreateFileUploaderProperty(Constants.SystemParameters.DefaultValue,
                                                                             Fennorix.SAM.Mvc.Site.Properties.Resources.CustomValue,
                                                                             Constants.BusinessEntityClassName.SystemParameter,
                                                                             index++,
                                                                             ItemScope.Create,
                                                                             fileUploader,
                                                                             value);
                    break;
                case SystemParameterDataType.List:
                    // Configuration holds JSON for the list items. Each item's text is replaced
                    // with its friendly name from the site resources before the combo box is
                    // built.
                    var list = GlobalizationHelper.ParseJson<ListItemsWithPreview>(systemParameter.Configuration);
                    list.Items.ForEach(i => i.Text = GlobalizationHelper.GetFriendlyName(i.Text, Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager));
                    useDefaultValueProperty.Subcomponent = PropertiesHelper.CreateComboBoxProperty(Constants.SystemParameters.DefaultValue,
                                                                        Fennorix.SAM.Mvc.Site.Properties.Resources.CustomValue,
                                                                        Constants.BusinessEntityClassName.SystemParameter,
                                                                        list.Items,
                                                                        index++,
                                                                        ItemScope.Create,
                                                                        false,
                                                                        value);
                    // The preview flag from the configuration reaches the client as a data
                    // attribute; this assignment replaces any HtmlAttributes the helper had set.
                    useDefaultValueProperty.Subcomponent.HtmlAttributes = new Dictionary<string, object> { ["data-hasPreview"] = list.HasPreview };

                    break;
                default:
                    // Any other data type gets a plain editor with Edit scope, while the typed
                    // editors above use Create scope.
                    useDefaultValueProperty.Subcomponent = PropertiesHelper.CreateProperty(Constants.SystemParameters.DefaultValue,
                                                                Fennorix.SAM.Mvc.Site.Properties.Resources.CustomValue,
                                                                Constants.BusinessEntityClassName.SystemParameter,
                                                                index++,
                                                                ItemScope.Edit,
                                                                value);
                    break;
            }

            // These flags are set after the switch, so they apply to the checkbox whichever editor
            // was attached.
            useDefaultValueProperty.BlocksOnCheck = true;
            useDefaultValueProperty.BlocksOnUnCheck = false;
            Properties.Add(useDefaultValueProperty);

            // The description comes from the resource key Name plus "_Description"; for example,
            // "Foo" looks up "Foo_Description".
            Properties.Add(PropertiesHelper
                .CreateProperty(Constants.SystemParameters.Information, string.Empty, Constants.BusinessEntityClassName.SystemParameter, index++, ItemScope.Readonly,
                Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager.GetString(systemParameter.Name + "_Description")));

            // The technical name and the default value are posted back as hidden fields with index
            // 0, independent of the visible ordering.
            Properties.Add(PropertiesHelper
                .CreateHiddenProperty(nameof(SystemParameterModel.Name), Constants.BusinessEntityClassName.SystemParameter, 0, systemParameter.Name));

            Properties.Add(PropertiesHelper
                .CreateHiddenProperty(nameof(SystemParameterModel.DefaultValue), Constants.BusinessEntityClassName.SystemParameter, 0, systemParameter.DefaultValue));
        }

        public override string ModuleName => $"{Constants.Modules.SystemParameter}";
        public override string HeaderPropertyName => Constants.SystemParameters.Name;
        public override string HeaderIconClass => UIConstants.FontAwesomeClasses.SAM;

        /// <summary>
        /// Disables saving and lowers scopes, and must run after the constructor has built
        /// Properties. The subcomponent is not itself in Properties, so it is handled separately at
        /// the end.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            AllowSave = false;

            foreach (var property in Properties)
            {
                // Any scope whose enum value is above Readonly is lowered to Readonly; scopes at
                // or below it are left unchanged.
                if (property.Scope > ItemScope.Readonly)
                    property.Scope = ItemScope.Readonly;
            }

            // Single throws InvalidOperationException if no property, or more than one, has this
            // name. If the match is not a ComplexCheckboxModel, the as-cast yields null and the
            // next line throws NullReferenceException.
            ComplexCheckboxModel isDefaultValueProperty = Properties.Single(p => p.Name == Constants.SystemParameters.UseDefaultValue) as ComplexCheckboxModel;
            
            if (isDefaultValueProperty.Subcomponent.Scope > ItemScope.Readonly)
                isDefaultValueProperty.Subcomponent.Scope = ItemScope.Readonly;
        }
    }
}
