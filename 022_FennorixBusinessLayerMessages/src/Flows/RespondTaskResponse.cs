using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The result of answering a task: the flow and task answered.
    /// </summary>
    [Serializable]
    public class RespondTaskResponse
    {
        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        /// <summary>
        /// The message the answered step shows its user.
        /// </summary>
        public string ConfirmationMessageToUser { get; set; }
    }
}
