using System;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// Task Action gateway
    /// </summary>
    public class TaskActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to get task actions info
        /// </summary>
        private TaskAction TaskAction
        {
            // A new TaskAction is created on each access with the current ActionId.
            get { return new TaskAction(ActionId); }
        }

        /// <summary>
        /// Returns an action for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public ActionResponse GetAction(ActionRequest req)
        {
            return TaskAction.GetAction(req);
        }

        /// <summary>
        /// Returns an task for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public TaskMessage GetTask(TaskRequest req)
        {
            return TaskAction.GetTask(req);
        }

        /// <summary>
        /// Returns an task for parameters with the render info
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public TaskMessage GetTaskRenderInfo(TaskRequest req)
        {
            return TaskAction.GetTaskRenderInfo(req);
        }

        /// <summary>
        /// Responds an task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse Respond(TaskMessage req)
        {
            // The response result is not used; the call blocks until it finishes. A new empty
            // VoidResponse is always returned on success, and failures surface only as exceptions.
            TaskAction.RespondAsync(req).GetAwaiter().GetResult();

            return new VoidResponse();
        }

        /// <summary>
        /// Sends a reminder for a task owners
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Guid SendTaskReminder(TaskActionRequest req)
        {
            // Returns the Guid produced by the action for the reminder that was sent.
            return TaskAction.SendTaskReminder(req);
        }
        
        /// <summary>
        /// Sends an alert for a task owners
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Guid SendTaskAlert(TaskActionRequest req)
        {
            return TaskAction.SendTaskAlert(req);
        }

        /// <summary>
        /// Re-sends a task for owners that has read it
        /// </summary>
        /// <param name="req"></param>
        public void ResendTaskNotification(TaskActionRequest req)
        {
            // Returns nothing, so a failure is visible to the caller only as an exception.
            TaskAction.ResendTaskNotification(req);
        }

        /// <summary>
        /// Gets the task hash
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public byte[] GetTaskHash(TaskMessage req)
        {
            // Blocks on the asynchronous hash computation and returns the bytes unchanged.
            return TaskAction.GetTaskHash(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Checks In task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse CheckInTask(WorkQueueTaskRequest req)
        {
              // Check-in and check-out take a WorkQueueTaskRequest, not a TaskRequest.
              return TaskAction.CheckInTask(req);
        }

        /// <summary>
        /// Checks Out task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse CheckOutTask(WorkQueueTaskRequest req)
        {
            return TaskAction.CheckOutTask(req);
        }

        /// <summary>
        /// Assigns task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse AssignTask(TaskActionRequest req)
        {
            return TaskAction.AssignTask(req);
        }

        /// <summary>
        /// Files Task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse FileTask(TaskRequest req)
        {
            return TaskAction.FileTask(req);
        }

        /// <summary>
        /// Restores Task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse RestoreTask(TaskRequest req)
        {
            return TaskAction.RestoreTask(req);
        }

        /// <summary>
        /// Delegates Task
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Guid DelegateTask(DelegationRequest req)
        {
            // Returns the Guid that the action produces for the delegation.
            return TaskAction.DelegateTask(req);
        }
    }
}
