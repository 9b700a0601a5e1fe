using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.Configuration;

namespace Fennorix.Steps.RunTime
{
    public abstract partial class StepBase
    {
        /// <summary>
        /// The connection of the step's error connector.
        /// </summary>
        protected FlowStepConnection ErrorConnection
        {
            get { return new FlowStepConnection("_Error"); }
        }

        /// <summary>
        /// The connection of every standard connector of the step.
        /// </summary>
        protected FlowStepConnection StandardConnections
        {
            get { return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames()); }
        }
    }
}
