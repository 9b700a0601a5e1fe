using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.Shared.Mvc.Site.Models.Repository;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The parameter panel chosen from the template's parameters: its form is built once the
    /// parameter and the data source model are set.
    /// </summary>
    public partial class TemplateParameterPanel
    {
        public TemplateParameterPanel()
        {
        }

        public bool IsReadOnly { get; set; }

        public List<TemplateParameterModel> ParameterCollection { get; set; }

        public TemplateParameterModel Parameter { get; set; }

        public override Task SetDataSourceModel(RepositoryData repository)
        {
            if (Parameter != null)
                Build(Parameter, IsReadOnly);
            return base.SetDataSourceModel(repository);
        }
    }
}
