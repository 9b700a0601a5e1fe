using Fennorix.BPM.Mvc.Models.BuiltInContent;
using Fennorix.BPM.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// The configuration panel of a service task, which calls an integration.
    /// </summary>
    public class ServiceTaskConfigModel : StepConfigBaseModel
    {
        protected override string DefaultName => "ServiceTask";

        /// <summary>
        /// The inputs of a connection parameter of the built-in integration's type.
        /// </summary>
        public static DynamicInputGroupPropertyModel GetConnectionParameterSelector(ConnectionParameterTypeModel connectionParameterType)
        {
            return new DynamicInputGroupPropertyModel<ConnectionParameterTypeModel>(connectionParameterType) { Name = "ConnectionParameter", Label = connectionParameterType.Name };
        }
    }
}
