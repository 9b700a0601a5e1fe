/*
 * Builds the configuration panel for a template version's flow form, or for its edit form when
 * isEditForm is true. That flag chooses the header text and which config object on the version
 * supplies the scope, custom form and validation ids. It also sets the extended scope and two
 * boolean arguments passed to the items-scope property. Three groups are added in order, then
 * properties are appended using a shared propertyCount ordering counter. SetReadOnlyMode can be
 * called afterwards to turn off saving and cap property scopes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Web.Mvc.Models.CustomProperties;
using Resources = Fennorix.BPM.Mvc.Site.Properties.Resources;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class FlowFormPanel : BPMPanel
    {
        public FlowFormPanel(TemplateVersionModel version, bool isEditForm)
        {
            Guid formId = Guid.Empty;
            var currentGroup = 0;
            // Records the version id and which of the two forms this panel configures.
            this.ModelObject = new FlowFormPanelVersionIdViewModel()
            {
                VersionId = version.Id,
                IsEditForm = isEditForm
            };
            AddHeaderGroupName();
            if (isEditForm)
                AddHeaderProperty(Resources.FlowEdit, ItemScope.VersionLevel);
            else
                AddHeaderProperty(Resources.FlowForm, ItemScope.VersionLevel);
            // The post-increment gives the groups indexes 0, 1 and 2 in the order scopes, form,
            // validations.
            this.AddGroup(Constants.GROUP_SCOPES, currentGroup++, Resources.Scope);
            this.AddGroup(Constants.GROUP_FORM, currentGroup++, Resources.Form);
            this.AddGroup(Constants.GROUP_VALIDATIONS, currentGroup++, Resources.Validations);
            this.AllowSave = true;
            this.AllowCollapse = false;
            this.ShowExpanded = true;
            int propertyCount = 0;
            // Hidden property holding the version's container id, at order index 0.
            this.Properties.Add(BPMPropertiesHelper.CreateProperty(Constants.PROPERTY_SCOPE_TYPE, string.Empty, Constants.GROUP_SCOPES, propertyCount++, ItemScope.Hidden, version.ContainerId.ToString(), string.Empty));
            // Starts from an empty scope model so that a null Scope on the config falls back to it
            // through ?? and the scope members read below are never taken from null.
            TemplateInteractionScopeModel itemsScope = new TemplateInteractionScopeModel();
            List<Guid> validationIds;
            ExtendedItemScope extendedScope;
            if (isEditForm)
            {
                itemsScope = version.FlowEditFormConfig.Scope ?? itemsScope;
                // When no custom form is set, the null-conditional yields Guid.Empty, which is
                // turned into an empty combo value further down.
                formId = version.FlowEditFormConfig.CustomForm?.Id ?? Guid.Empty;
                validationIds = version.FlowEditFormConfig.ValidationMappings;
                extendedScope = ExtendedItemScope.EditForm;
            }
            else
            {
                itemsScope = version.FlowFormConfig.Scope ?? itemsScope;
                formId = version.FlowFormConfig.CustomForm?.Id ?? Guid.Empty;
                validationIds = version.FlowFormConfig.ValidationMappings;
                extendedScope = ExtendedItemScope.None;
            }
            this.Properties.Add(BPMPropertiesHelper.CreateItemsScopeProperty(Constants.GROUP_SCOPES, string.Empty, Constants.GROUP_SCOPES, propertyCount++, ItemScope.SolutionLevel, itemsScope.AttachmentScope, itemsScope.DataScope, itemsScope.RolesScope, itemsScope.CommentsScope, itemsScope.OrderedGroups, !isEditForm, !isEditForm, extendedScope, version.Id, true, false));
            // propertyCount is passed without incrementing here, so this boolean shares its index
            // with the custom form combo. Traced: scope type 0, items scope 1, this boolean 2,
            // custom form 2, validations 3.
            this.Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateBooleanProperty(Resources.ShowInFlow, string.Empty, Constants.GROUP_SCOPES, propertyCount, ItemScope.Hidden, isEditForm));
            string customFormValue;
            // An unset form id becomes an empty string so the combo gets no selected value.
            if (formId == Guid.Empty)
                customFormValue = string.Empty;
            else
                customFormValue = formId.ToString();
            this.Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateDynamicComboBoxProperty(Constants.GROUP_FORM, $"{Resources.SelectACustomForm}:", Constants.GROUP_FORM, string.Empty, propertyCount++, null, ItemScope.NonVersionLevel, customFormValue, false, "CustomForm"));

            // The checkbox list takes its selected values as strings, so each validation Guid is
            // converted with ToString.
            List<string> validationsIds = new List<string>();
            foreach (Guid validation in validationIds)
            {
                validationsIds.Add(validation.ToString());
            }
            var dynamicCheckBoxListModel = Qframework.Web.Mvc.PropertiesHelper.CreateDynamicCheckBoxListProperty(Constants.GROUP_VALIDATIONS, $"{Fennorix.BPM.Mvc.Properties.Resources.ValidationsToUse}:", Constants.GROUP_VALIDATIONS, string.Empty, propertyCount++, null, ItemScope.NonVersionLevel, string.Empty, string.Empty, validationsIds, Fennorix.BPM.Mvc.Properties.Resources.NoValidationsAvailable);
            this.Properties.Add(dynamicCheckBoxListModel);
        }
        public override string ModuleName => typeof(FlowFormPanel).Name;

        public override string HeaderPropertyName => Qframework.Common.Constants.PROPERTY_VALUE_HEADER;

        public override string HeaderIconClass => Qframework.Common.Constants.PROPERTY_ICON_ASTYPE;

        /// <summary>
        /// Turns off saving and lowers any property whose scope compares above VersionLevel to
        /// VersionLevel. Items-scope properties also receive their own SetReadOnlyMode call.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            this.AllowSave = false;
            foreach (var property in this.Properties)
            {
                // The comparison uses the numeric order of the ItemScope enum values, not their
                // names.
                if (property.Scope > ItemScope.VersionLevel)
                    property.Scope = ItemScope.VersionLevel;
                if (property is ItemsScopeModel)
                    (property as ItemsScopeModel).SetReadOnlyMode();
            }
        }
    }
}
