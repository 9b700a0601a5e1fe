/*
 * Builds a form holding one data element's default-value editor. It runs the parameterless
 * constructor first, then takes the property model for the element and domain. When the backend
 * returns data for the domain, each row becomes a list option. The model is turned into an
 * editable default-value property and added. For array elements a second property is derived from
 * it for new-instance defaults.
 */
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Fennorix.DataSource.Configuration;
using Fennorix.BPM.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public partial class TemplateDataDefaultValuePanel : DataModelFormModel
    {
        public TemplateDataDefaultValuePanel(int instance, TemplateDataModel element, DataDomainModel domain, Dictionary<string, TemplateDataModel> dependenciesValue) : this()
        {
            var initialPropertyModel = BPMPropertiesHelper.GetDataModel(element, domain);

            // The array flag goes to the backend call so the rows match how the element is stored.
            var query = BackendActions.Instance.GetDomainDataSourceData(domain, dependenciesValue, instance, element.IsArray);
            
            if (query != null)
            {
                // Option value comes from source field index 0 and text from index 1; for a
                // RichTextArea domain, both come from index 0.
                short subItemValue = 0;
                short descriptionItemValue = 1;

                if (domain.ControlType == ControlType.RichTextArea)
                {
                    descriptionItemValue = subItemValue = 0;
                }

                // Rows is cast to a list of dictionaries, which throws if the backend returned
                // another type.
                initialPropertyModel.ListOptions = ((List<Dictionary<string, object>>)query.Rows).Select(
                                        e => new SelectListItem
                                        {
                                            Value = BackendActions.Instance.GetStringFromSource(e, domain.Source, (SourceCommandFieldIndexEnum)subItemValue),
                                            Text = BackendActions.Instance.GetStringFromSource(e, domain.Source, (SourceCommandFieldIndexEnum)descriptionItemValue)
                                        }).ToList();
            }

            // The transform runs after the options are set, so they are already in the model it
            // converts.
            BPMPropertiesHelper.TransformToEditableDefaultValues(initialPropertyModel);
            this.Properties.Add(initialPropertyModel);

            var isArray = element.IsArray;

            if (isArray)
            {
                //if is array add special property to configure defaults for new instances.
                this.Properties.Add(BPMPropertiesHelper.GetEditableDefaultValueForNewInstances(initialPropertyModel));
            }
            
        }
    }
}
