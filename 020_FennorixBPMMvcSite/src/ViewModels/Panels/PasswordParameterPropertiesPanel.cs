/*
 * Builds the panel for a password-type template parameter. A view-only Type row records the
 * parameter type. In read-only mode the password shows as a fixed asterisk mask. In edit mode
 * there are password and confirm text boxes with a show/hide toggle. The stored password is never
 * written into the panel: the first box gets the mask only when a password exists.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc;
using Fennorix.Common;


namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class PasswordParameterPropertiesPanel : BPMPanel
    {
        public override string ModuleName => Constants.ModuleName.Parameters;
        public override string HeaderIconClass => "qfi_parameters";
        public override string HeaderPropertyName => Constants.PropertyName.Name;

        public PasswordParameterPropertiesPanel(bool isReadOnly, PanelType panelType, PasswordParameterPropertiesModel parameterProperties)
        {
            AllowSave = !isReadOnly;
            AllowCollapse = false;
            PanelType = panelType;
            var i = 0;

            AddHeaderGroupName();
            // The group is added directly with order 1 and no box header. Each row below names it
            // by the same "SecureInformation" key, so the key must match in all of them.
            Groups.Add("SecureInformation", new FormGroupModel(1, "SecureInformation", string.Empty) { ShowBoxHeader = false });

            AddHeaderProperty(Resources.PasswordConfiguration, ItemScope.GeneralInfo);
            Properties.Add(PropertiesHelper.CreateProperty(Constants.PropertyName.Type,
                string.Empty, "SecureInformation", i++, ItemScope.ViewModeOnly, GetParameterType().ToString(), string.Empty, string.Empty, string.Empty));
            if (isReadOnly)
            {
                // The mask is shown whether or not a password is stored.
                Properties.Add(PropertiesHelper.CreateProperty(Constants.PropertyName.Username,
                    Qframework.Web.Mvc.Properties.Resources.Password + ":", "SecureInformation", i++, ItemScope.GeneralInfo, "**********", string.Empty, string.Empty, string.Empty));
            }
            else
            {
                // Shows the asterisk mask when a password is stored and an empty box otherwise.
                Properties.Add(PropertiesHelper.CreateStringTextBoxProperty(Constants.PropertyName.Username,
                    Qframework.Web.Mvc.Properties.Resources.Password + ":", "SecureInformation", i++, ItemScope.MultiEdit, string.Empty,
                    TextBoxSpecialMode.PasswordToggle, !string.IsNullOrEmpty(parameterProperties.Password) ? "**********" : string.Empty, string.Empty, null, string.Empty, true));
                // The confirm box always starts empty.
                Properties.Add(PropertiesHelper.CreateStringTextBoxProperty(Constants.PropertyName.ConfirmPassword,
                    Resources.ConfirmPassword + ":", "SecureInformation", i++, ItemScope.MultiEdit, string.Empty, TextBoxSpecialMode.PasswordToggle, string.Empty, string.Empty, null, string.Empty, true));
            }
        }
        
        /// <summary>
        /// Always Password, so the hidden Type row is fixed for this panel.
        /// </summary>
        private TemplateParameterType GetParameterType() => TemplateParameterType.Password;
    }
}
