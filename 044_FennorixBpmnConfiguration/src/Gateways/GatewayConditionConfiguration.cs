/*
 * Describes one outgoing route of a gateway: a query to evaluate, plus the ids of the next step
 * and next connection, both written as XML attributes.
 */
using System;
using System.Xml.Serialization;
using Fennorix.Steps.Configuration.Evaluation;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    [Serializable]
    public class GatewayConditionConfiguration
    {
        /// <summary>
        /// Query starts as a VoidEvaluation, so a new condition has a query object before one is
        /// assigned; the two Guid fields start as Guid.Empty.
        /// </summary>
        private EvaluationBase _Query = new VoidEvaluation();
        private Guid _NextStep;
        private Guid _NextConnection;

        public EvaluationBase Query
        {
            get { return _Query; }
            set { _Query = value; }
        }

        [XmlAttribute]
        public Guid NextStep
        {
            get { return _NextStep; }
            set { _NextStep = value; }
        }

        [XmlAttribute]
        public Guid NextConnection
        {
            get { return _NextConnection; }
            set { _NextConnection = value; }
        }
    }
}
