using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Shared.Mvc.Site.Models.Repository;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// An operation's panel built in the request's repository, once its package, the subscription
    /// settings and the operation's parameters are loaded.
    /// </summary>
    public partial class TemplateIntegrationOperationPanel
    {
        private readonly RepositoryData repository;

        /// <summary>
        /// This constructor builds nothing. SetViewModel must run before the panel has any
        /// properties.
        /// </summary>
        public TemplateIntegrationOperationPanel(RepositoryData repository)
        {
            this.repository = repository;
        }

        public AdditionalInformation Information { get; private set; }

        public Task SetViewModel(TemplateIntegrationOperationViewModel model, bool isReadOnly, AdditionalInformation information)
        {
            Information = information;
            Build(Named(model));
            // Input and output parameter components take positions 2 and 3.
            AddComponents("ListIn", Resources.InputParameters, model.ListIn, 2, true);
            AddComponents("ListOut", Resources.OutputParameters, model.ListOut, 3, true);
            // Read-only mode is applied after every component is added, so it covers them all.
            if (isReadOnly)
                SetReadOnlyMode();
            // The returned task is the data source load. Callers must await it before the panel is
            // complete.
            return SetDataSourceModel(repository);
        }

        public class AdditionalInformation
        {
            public PackageModel Package { get; set; }

            public string SubscriptionSettings { get; set; }

            public List<TemplateIntegrationOperationParameterModel> OperationParameters { get; set; }
        }
    }
}
