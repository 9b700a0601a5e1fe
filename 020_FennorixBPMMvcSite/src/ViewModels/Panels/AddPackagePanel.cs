/*
 * Base panel for adding a package. The constructor allows saving and adds the header and general
 * groups, a description text area, a parent package dynamic combo and a read-only header property.
 * A local counter sets the tab orders, giving 0 to the description and 1 to the parent combo. The
 * constructor reads the virtual ModuleName and DefaultContainerItemScope, so overrides in derived
 * panels shape the parent combo.
 */
using System;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels.Translation;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class AddPackagePanel : BPMPanel
    {
        /// <summary>
        /// Defaults to Instance. The constructor copies this enum value into the parent combo, so
        /// setting it later does not change that combo.
        /// </summary>
        private ItemScope _defaultContainerItemScope = ItemScope.Instance;

        public AddPackagePanel(Guid containerId, string parentName, string parentDescription)
        {
            AddHeaderGroupName();
            AddGeneralGroupName(Resources.General, false);
            AllowSave = true;
            var tabOrder = 0;
            
            Properties.Add(
                PropertiesHelper.CreateTextAreaProperty(
                    BPMVisualTranslations.Description, Qframework.Web.Mvc.Properties.Resources.Description + ":",
                    BPMVisualTranslations.General,
                    tabOrder++, ItemScope.System, string.Empty, string.Empty));

            AddParentPackageProperties(containerId, tabOrder++, parentName, parentDescription);
            AddHeaderProperty(string.Empty, ItemScope.ReadOnly, false);
        }

        public override string HeaderIconClass
        {
            get { return BPMVisualTranslations.PackageIcon; }
        }

        public override string ModuleName
        {
            get { return BPMVisualTranslations.Packages; }
        }

        public override string HeaderPropertyName
        {
            get { return BPMVisualTranslations.Name; }
        }

        public virtual ItemScope DefaultContainerItemScope
        {
            get { return _defaultContainerItemScope; }
            set { _defaultContainerItemScope = value; }
        }

        protected virtual void AddParentPackageProperties(Guid containerId, int tabOrder, string parentName,
            string parentDescription)
        {
            // The combo's source is the module name plus a suffix: Packages for this class and
            // Templates for AddTemplatePanel. The container id string is the preselected value.
            var parentPackageModuleName = ModuleName + BPMVisualTranslations.ParentPackagesActionSuffix;
            var property
                = PropertiesHelper.CreateDynamicComboBoxProperty(BPMVisualTranslations.ParentPackageItem, Resources.ParentPackage + ":",
                    BPMVisualTranslations.General, parentPackageModuleName, tabOrder, null, DefaultContainerItemScope, containerId.ToString(), true,
                    string.Empty);

            Properties.Add(property);
        }
    }
}
