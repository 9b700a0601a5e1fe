using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The MVC view or route that shows a custom form, and the forms it stands for.
    /// </summary>
    public partial class TemplateCustomFormModel
    {
        public bool IsMvc { get; set; }

        public bool IsArea { get; set; }

        public string ViewName { get; set; }

        public string AreaName { get; set; }

        public string ControllerName { get; set; }

        public string ActionName { get; set; }

        public List<CustomFormType> CustomFormTypes { get; set; } = new List<CustomFormType>();
    }
}
