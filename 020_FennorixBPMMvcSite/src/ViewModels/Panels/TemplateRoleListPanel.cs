using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The roles of the given templates, as the role list shows them.
    /// </summary>
    public class TemplateRoleListPanel
    {
        public TemplateRoleListPanel(List<TemplateModel> templates)
        {
            Roles = templates.SelectMany(template => template.Roles).ToList();
        }

        public List<TemplateRoleModel> Roles { get; }
    }
}
