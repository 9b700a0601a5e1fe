/*
 * Pairs a flow step identifier with the edited flow's message, and derives the flow identifier
 * from that message to satisfy IFlowRequest.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;
using System;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Collections;
using Fennorix.BusinessLayer.Messages.Administration;
using Qframework.Common;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    [Serializable()]
    public class UpdateEditFlowRequest : BaseRequestWithSession, IFlowRequest
    {
        private Guid flowStepId_ = default(Guid);

        public Guid FlowStepId
        {
            get
            {
                return this.flowStepId_;
            }
            set
            {
                this.flowStepId_ = value;
            }
        }

        private FlowMessage flowMessage_ = default(FlowMessage);

        public FlowMessage FlowMessage
        {
            get
            {
                return this.flowMessage_;
            }
            set
            {
                this.flowMessage_ = value;
            }
        }

        /// <summary>
        /// Read-only and computed on each read: FlowMessage must be assigned first or this throws
        /// NullReferenceException; having no setter, XmlSerializer does not write it.
        /// </summary>
        public Guid FlowId
        {
            get { return this.FlowMessage.FlowId; }
        }
    }
}
