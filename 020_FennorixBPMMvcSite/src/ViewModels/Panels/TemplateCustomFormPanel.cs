/*
 * Builds the property panel used to view or edit a custom form item. The constructor adds the
 * header, id and description, then SetIsAreaProperty adds the URL-type property, the area checkbox
 * with its nested view, area, controller and action fields, and the applies-to list. The container
 * property comes last. The URL type is an editable MVC or web forms choice when web forms
 * properties are requested or the form is not MVC. Otherwise it is fixed to MVC as read-only text
 * and the area checkbox is added directly. Two counters set positions: id for top-level properties
 * and j, local to the helper, for the area checkbox and its nested fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using System.Web.Mvc;
using Qframework.Web.Mvc;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Helpers;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TemplateCustomFormPanel : BPMPanel
    {
        #region "Constructors"
        public TemplateCustomFormPanel(TemplateCustomFormModel model, bool isReadOnly, bool showWebFormsProperties)
        {

            this.ModuleName = Search.DesignTime.CustomForm;
            this.HeaderPropertyName = Resources.Label;
            this.HeaderIconClass = Search.DesignTime.CustomFormIcon;

            AddHeaderGroupName();
            AddGeneralGroupName(Resources.General, false);
            this.AddHeaderProperty(model.Name);

            // Id gets position 1 and Description 2, so id is 3 when passed on.
            int id = 1;
            this.AddIdProperty(model.Id, id++);
            this.AddDescriptionProperty(model.Description, id++);
            this.AllowSave = !isReadOnly;

            // With id 3, the helper places the URL-type property at 3 and starts j at 4. It
            // returns id unchanged, so the container property below also gets 3.
            id = SetIsAreaProperty(model, id, id + 1, showWebFormsProperties);

            this.AddContainerProperty(model.ContainerId, id);

        }

        /// <summary>
        /// Positions from j, starting at 4: area checkbox 4, General group 5, view 6, area 7,
        /// controller 8, action 9, URL 10 when shown, and applies-to next (11, or 10 without the
        /// URL).
        /// </summary>
        private int SetIsAreaProperty(TemplateCustomFormModel model, int id, int j, bool showWebFormsProperties)
        {

            //IsArea
            var isAreaProp = BPMPropertiesHelper.CreateComplexCheckBoxProperty(Search.DesignTime.IsMvc,
                                                                                Resources.IsArea,
                                                                                Search.DesignTime.General,
                                                                                j++,
                                                                                 scope: ItemScope.Editable);
            // Neither checking nor unchecking blocks the nested container, so its fields stay
            // available in both states.
            isAreaProp.BlocksOnCheck = false;
            isAreaProp.BlocksOnUnCheck = false;

            // The checkbox value is the Yes or No constant, not bool text.
            isAreaProp.Value = (model.IsArea) ? Search.DesignTime.Yes : Search.DesignTime.No;

            // Position 0 is used because the container lives only as the checkbox's subcomponent,
            // not in the panel list.
            var propertiesContainer = BPMPropertiesHelper.CreatePropertiesContainerProperty(
                                                                                            Search.DesignTime.CustomForm,
                                                                                            string.Empty,
                                                                                            Search.DesignTime.General,
                                                                                            0,
                                                                                            ItemScope.Editable);

            // Two groups inside the container: the view name sits in General, numbered with the
            // current j, and the area, controller and action names sit in Url, numbered 0.
            propertiesContainer.Groups = new Dictionary<string, FormGroupModel>()
            {
                {Search.DesignTime.General, new FormGroupModel(j++, Search.DesignTime.General)},
                {Search.DesignTime.Url, new FormGroupModel(groupId: 0, name: Search.DesignTime.Url)}
            };

            //Bindings
            propertiesContainer.Subcomponents.Add(BPMPropertiesHelper.CreateProperty(
                                                                                    Search.DesignTime.ViewName,
                                                                                    Resources.ViewName,
                                                                                    Search.DesignTime.General,
                                                                                    j++,
                                                                                    ItemScope.Editable,
                                                                                    model.ViewName));
            propertiesContainer.Subcomponents.Add(BPMPropertiesHelper.CreateProperty(
                                                                                    Search.DesignTime.AreaName,
                                                                                    Resources.AreaName,
                                                                                    Search.DesignTime.Url,
                                                                                    j++,
                                                                                    ItemScope.Editable,
                                                                                    model.AreaName));
            propertiesContainer.Subcomponents.Add(BPMPropertiesHelper.CreateProperty(
                                                                                    Search.DesignTime.ControllerName,
                                                                                    Resources.ControllerName,
                                                                                    Search.DesignTime.Url,
                                                                                    j++,
                                                                                    ItemScope.Editable,
                                                                                    model.ControllerName));
            propertiesContainer.Subcomponents.Add(BPMPropertiesHelper.CreateProperty(
                                                                                    Search.DesignTime.ActionName,
                                                                                    Resources.ActionName,
                                                                                    Search.DesignTime.Url,
                                                                                    j++,
                                                                                    ItemScope.Editable,
                                                                                    model.ActionName));
            // The area checkbox reaches the panel either through the radio dependencies (key
            // IsMvc) or by being added directly in the else branch, never both.
            isAreaProp.Subcomponent = propertiesContainer;
            // Shows the MVC or web forms choice when web forms properties are requested or the
            // form is not MVC. An MVC form with the flag off takes the else branch.
            if (showWebFormsProperties || !model.IsMvc)
            {
                //URL
                var urlProp = BPMPropertiesHelper.CreateProperty(
                                Search.DesignTime.Url,
                                Qframework.Web.Mvc.Properties.Resources.Url,
                                Search.DesignTime.General,
                                j++,
                                ItemScope.Editable,
                                model.Url);

                // Keys equal the option values below, so choosing MVC reveals the area checkbox
                // and choosing web forms reveals the URL field.
                Dictionary<string, PropertyModel> urlDependencies = new Dictionary<string, PropertyModel>
                {
                    {Search.DesignTime.IsMvc, isAreaProp},
                    {Search.DesignTime.Url , urlProp}
                };
                List<SelectListItem> urlOptions = new List<SelectListItem>
                {
                     new SelectListItem() { Value = Search.DesignTime.IsMvc, Text = Resources.UseMvc, Selected = model.IsMvc },
                     new SelectListItem() { Value = Search.DesignTime.Url, Text = Resources.UseWebForms, Selected = !model.IsMvc }
                };

                // This property is positioned with id, the top-level counter, not with j.
                var urlPropComplex = BPMPropertiesHelper.CreateComplexRadioButtonProperty(
                                                                                            Search.DesignTime.UrlType,
                                                                                            string.Empty,
                                                                                            Search.DesignTime.General,
                                                                                            id,
                                                                                            ItemScope.Editable
                                                                                            
                                                                                            );
                // The stored value and the Selected flags both come from model.IsMvc, so they
                // agree.
                urlPropComplex.Value = (model.IsMvc) ? Search.DesignTime.IsMvc : Search.DesignTime.Url;
                urlPropComplex.Subcomponents = urlDependencies;
                urlPropComplex.ListOptions = urlOptions;
                this.Properties.Add(urlPropComplex);
            }
            else
            {

                // Read-only URL type fixed to the IsMvc constant, shown alongside the area
                // checkbox.
                this.Properties.Add(BPMPropertiesHelper.CreateProperty(
                                            Search.DesignTime.UrlType,
                                            string.Empty,
                                            Search.DesignTime.General,
                                            id,
                                            ItemScope.ReadOnly,
                                            Search.DesignTime.IsMvc));

                this.Properties.Add(isAreaProp);
            }


            //CustomFormType
            var customFormTypes = Enum.GetValues(typeof(CustomFormType)).Cast<CustomFormType>().Select(e => new SelectListItem

            {
                Value = e.ToString(),
                Text = Fennorix.Bpmn.Design.Properties.Resources.ResourceManager.GetString(e.ToString()) ?? Resources.ResourceManager.GetString(e.ToString())

            }).ToList();

            //CustomFormType
            var customFormTypeProperty = PropertiesHelper.CreateCheckBoxListProperty(
                Search.DesignTime.CustomFormType,
                Resources.AppliesTo + ":",
                Search.DesignTime.General,
                customFormTypes,
                j++,
                ItemScope.Required,
                string.Join(Search.DesignTime.StringPropertiesSeparator, model.CustomFormTypes));

            this.Properties.Add(customFormTypeProperty);

            // Returns the id received, not advanced; the j increments stay inside this method.
            return id;
        }

        #endregion
    }
}
