using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    /// <summary>
    /// Join settings shared by inclusive and parallel gateways.
    /// </summary>
    [Serializable]
    public class GatewayConvergenceConfiguration
    {
        /// <summary>
        /// Defaults to an empty connection list and Any, so a freshly created join has no null list
        /// and waits on no particular connection.
        /// </summary>
        public GatewayConvergenceConfiguration()
        {
            SelectedConnections = new List<Guid>();
            ConvergenceType = JoinContinueBehaviour.Any;
        }

        /// <summary>
        ///     If converging all the incoming tokens, interrupt sibling tokens once the first connector has began.
        /// </summary>
        public bool InterruptSiblingThreads { get; set; }

        /// <summary>
        ///     The way to go from flow divergence to convergence.
        /// </summary>
        public JoinContinueBehaviour ConvergenceType { get; set; }

        /// <summary>
        ///     A list of specified oncoming connections to follow
        /// </summary>
        public List<Guid> SelectedConnections { get; set; }

        /// <summary>
        ///     How many threads are expected, informative only
        /// </summary>
        public int ThreadCount { get; set; }
    }
}
