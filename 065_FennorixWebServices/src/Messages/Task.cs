using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    [DataContract]
    public class Task
    {
        [DataMember]
        public Guid FlowId { get; set; }

        [DataMember]
        public Guid TaskId { get; set; }

        [DataMember]
        public Guid ToId { get; set; }

        [DataMember]
        public string TaskSubject { get; set; }

        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public Guid WorkQueueId { get; set; }

        [DataMember]
        public string ExternalAddresseeEmail { get; set; }

        /// <summary>
        /// Derived on read, with no setter: an external email wins over a work queue, and a user is
        /// the fallback. For example, a non-empty email with a non-empty WorkQueueId still yields
        /// External.
        /// </summary>
        [DataMember]
        public TaskAddresseeType AddresseeType
        {
            get
            {
                if (!string.IsNullOrEmpty(ExternalAddresseeEmail))
                {
                    return TaskAddresseeType.External;
                }

                // Guid.Empty marks the absence of a work queue.
                if (WorkQueueId != Guid.Empty)
                {
                    return TaskAddresseeType.WorkQueue;
                }

                return TaskAddresseeType.User;
            }
        }

        public Task()
        {
        }

        public Task(Guid flowId, Guid taskId, Guid toId, string taskSubject, Guid userId, Guid workQueueId)
        {
            FlowId = flowId;
            TaskId = taskId;
            ToId = toId;
            TaskSubject = taskSubject;
            UserId = userId;
            WorkQueueId = workQueueId;
        }

        /// <summary>
        /// Chains to the six-argument constructor and then sets the email, which switches
        /// AddresseeType to External.
        /// </summary>
        public Task(Guid flowId, Guid taskId, Guid toId, string taskSubject, Guid userId, Guid workQueueId, string externalAddresseeEmail)
            : this(flowId, taskId, toId, taskSubject, userId, workQueueId)
        {
            ExternalAddresseeEmail = externalAddresseeEmail;
        }
    }
}
