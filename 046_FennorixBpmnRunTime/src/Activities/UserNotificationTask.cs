using System;
using System.Threading.Tasks;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.BackEnd.Pipeline;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.Bpmn.RunTime.Activities
{
    /// <summary>
    /// Step User Task
    /// </summary>
    [ManageData]
    [ManageRoles]
    public class UserNotificationTask : StepBase, IMailStep
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UserNotificationTask() :base (new UserNotificationTaskConfiguration()) {}

        /// <summary>
        /// Launches the activity execution
        /// </summary>
        /// <param name="thread">Thread of execution</param>
        /// <param name="tenantId">Tenant Identifier</param>
        /// <returns>The step connection used to execute the right activity</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            // Begin and end run back to back, so the step is recorded as both started and finished
            // without ever waiting for a response. As an IMailStep it exposes Subject from its
            // configuration.
            BeginExecute(thread);
            EndExecute(thread);
            thread.ThreadStatus = ThreadStatus.Active;
            thread.Delay = TimeSpan.Zero;

            // The step always continues through every standard connector.
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        /// <summary>
        /// Initializes the executionPoints variables
        /// </summary>
        /// <param name="configuration">Step configuration used to get the executionPoints</param>
        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // A fixed cost that does not depend on the configuration.
            this.CurrentExecutionPoints = 2.0M;
        }

        public string Subject
        {
            get
            {
                return ((UserNotificationTaskConfiguration)this.Configuration).Subject;
            }
        }
    }
}
