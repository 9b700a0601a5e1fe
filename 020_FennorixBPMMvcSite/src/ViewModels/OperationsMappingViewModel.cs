/*
 * Holds the component classes for an operations mapping, in a list that starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class OperationsMappingViewModel
    {
        private List<ComponentClassViewModel> _componentClasses = new List<ComponentClassViewModel>();

        public OperationsMappingViewModel()
        {
        }

        /// <summary>
        /// The display label is looked up under the resource key ComponentClasses.
        /// </summary>
        [Display(ResourceType = typeof (Resources), Name = "ComponentClasses")]
        public List<ComponentClassViewModel> ComponentClasses
        {
            get { return _componentClasses; }
            set { _componentClasses = value; }
        }
    }
}
