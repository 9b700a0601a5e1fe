using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// The default value property of a data item: its domain's control, one value per instance.
        /// </summary>
        public static InteractionItemModel GetDataModel(TemplateDataModel element, DataDomainModel domain)
        {
            return new InteractionItemModel
            {
                Name = element.Name, Label = element.Label ?? element.Name, ControlType = domain.ControlType, Value = element.DefaultValue,
                IsMultivalued = element.IsArray, MaxInstances = element.IsArray ? int.MaxValue : 1,
                Values = element.DefaultValues.OrderBy(value => value.Instance).Select(value => value.Value).ToList()
            };
        }

        /// <summary>
        /// Opens the default value property for editing; an array's instances may be added and removed.
        /// </summary>
        public static void TransformToEditableDefaultValues(InteractionItemModel property)
        {
            property.IsEditable = true;
            property.AddAllowed = property.RemoveAllowed = property.IsMultivalued;
        }

        /// <summary>
        /// The default value a new instance of an array data item takes, from the same options.
        /// </summary>
        public static InteractionItemModel GetEditableDefaultValueForNewInstances(InteractionItemModel property)
        {
            return new InteractionItemModel { Name = property.Name + "ForNewInstances", Label = property.Label, ControlType = property.ControlType, ListOptions = property.ListOptions, Values = new List<string>() };
        }
    }
}
