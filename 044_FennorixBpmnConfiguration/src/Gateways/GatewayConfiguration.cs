/*
 * Base for gateway steps, adding a GatewayBehavior value to StepConfigBase.
 */
using System;
using Fennorix.Common;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    [Serializable]
    public class GatewayConfiguration : StepConfigBase
    {
        public GatewayBehavior Behavior { get; set; }
    }
}
