using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// The connectors a step leaves through once it has run: by connector name, or straight to the
    /// template steps given.
    /// </summary>
    public class FlowStepConnection
    {
        public FlowStepConnection(params string[] connectorNames)
        {
            ConnectorNames = connectorNames ?? new string[0];
            NextSteps = new Guid[0];
        }

        public FlowStepConnection(string[] connectorNames, Guid[] nextSteps)
            : this(connectorNames)
        {
            NextSteps = nextSteps ?? new Guid[0];
        }

        public string[] ConnectorNames { get; private set; }

        public Guid[] NextSteps { get; private set; }

        /// <summary>
        /// When set, only the connections to these template steps are followed.
        /// </summary>
        public Guid[] TemplateStepFilter { get; set; }
    }
}
