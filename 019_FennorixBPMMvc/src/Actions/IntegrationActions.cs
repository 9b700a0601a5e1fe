using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class IntegrationActions : BPMActions
    {
        private static readonly Lazy<IntegrationActions> instance = new Lazy<IntegrationActions>(() => new IntegrationActions());

        public static IntegrationActions Instance => instance.Value;

        /// <summary>
        /// The integration component classes templates can use.
        /// </summary>
        public Task<List<IntegrationComponentDescriptorModel>> GetIntegrationComponentClasses() => SessionManager.Connector.GetAsync<List<IntegrationComponentDescriptorModel>>("GetIntegrationComponentClasses");

        /// <summary>
        /// The methods of each class of the component configured so, by class name.
        /// </summary>
        public Dictionary<string, List<ComponentMethodModel>> GetIntegrationComponentMethods(IntegrationComponentDescriptorModel component, Dictionary<string, string> parameterConfiguration, TemplateParameterModel templateParameter)
            => SessionManager.Connector.Post<Dictionary<string, List<ComponentMethodModel>>>("GetIntegrationComponentMethods", new IntegrationComponentMethodModel { IntegrationComponent = component, ParameterConfiguration = parameterConfiguration, ParameterModel = templateParameter });

        /// <summary>
        /// The code of a template operation that calls the mapped component methods.
        /// </summary>
        public string GetIntegrationOperationCode(List<IntegrationComponentMethodModel> methods) => SessionManager.Connector.Post<string>("GetIntegrationOperationCode", methods);
    }
}
