using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;

namespace Fennorix.Bpmn.RunTime.Activities
{
    /// <summary>
    /// Step User Task
    /// </summary>
    [EvaluateStepResponses]
    [ManageData]
    [ManageRoles]
    public class UserTask : StepBase,IMailStep
    {
        /// <summary>
        /// Guests can answer this task; GetGuestActions limits what they may do.
        /// </summary>
        public override bool AllowsGuests
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserTask() :base (new UserTaskConfiguration()) {}

        /// <summary>
        /// Launches the activity execution
        /// </summary>
        /// <param name="thread">Thread of execution</param>
        /// <param name="tenantId">Tenant Identifier</param>
        /// <returns>The step connection used to execute the right activity</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            // After starting, the task always waits; only EvaluateWait can move it forward once
            // responses arrive.
            BeginExecute(thread);
            thread.ThreadStatus = ThreadStatus.Wait;
            thread.Delay = TimeSpan.MaxValue;
            return null;
        }

        /// <summary>
        /// Defines the waiting step behavior
        /// </summary>
        /// <param name="thread">Flow Thread </param>
        /// <param name="tenantId">Tenant Identifier</param>
        /// <returns>The connection to define the next step of the workflow execution</returns>
        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            UserTaskConfiguration configuration = (UserTaskConfiguration)this.Configuration;

            bool finishFlow = false;
            // Any single terminal response ends the task at once, and every assignee is marked as
            // responded. Final responses mark only their own assignee, which is persisted only
            // when something changed.
            foreach (FlowStepTo stepTo in thread.CurrentStep.FlowStepTos)
            {
                if (stepTo.ResponseKey != null)
                {
                    if (configuration.TerminalResponses.Contains(stepTo.ResponseKey))
                    {
                        FinalizeAllSteps(thread.CurrentStep.FlowStepTos, tenantId);
                        finishFlow = true;                        
                        break;
                    }
                    else if (configuration.FinalResponses.Contains(stepTo.ResponseKey))
                    {
                        if (stepTo.Progress != 100 || stepTo.Status != StepToStatus.ResponseSent)
                        {
                            stepTo.Progress = 100;
                            stepTo.Status = StepToStatus.ResponseSent;
                            DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId).UpdateProgressAndStatus(stepTo, this.WriteContext);
                        }
                    }
                }
            }

            // The terminal check inside EvaluateEndWaiting repeats this loop's check; finishFlow
            // lets the loop's result skip it.
            if (finishFlow || EvaluateEndWaiting(thread.CurrentStep.FlowStepTos, configuration))
            {
                EndExecute(thread);
                thread.ThreadStatus = ThreadStatus.Active;
                thread.Delay = TimeSpan.Zero;
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            else
            {
                thread.ThreadStatus = ThreadStatus.Wait;
                thread.Delay = TimeSpan.MaxValue;
                return null;
            }

        }

        /// <summary>
        /// Evaluates if the sended guest actions modify the flows steps execution
        /// </summary>
        /// <param name="thread">The executed flow thread</param>
        /// <returns>Guest action availables</returns>
        public override List<GuestActionType> GetGuestActions(FlowThread thread)
        {
            UserTaskConfiguration configuration = (UserTaskConfiguration)this.Configuration;
            List<GuestActionType> actions = new List<GuestActionType>();
            // Only external assignees that have a response key whose response is final or terminal
            // yield an action, with one Response entry per matching assignee.
            foreach (FlowStepTo stepTo in thread.CurrentStep.FlowStepTos.Where(to => to.IsExternal && to.ResponseKey != null))
            {
                string responseKey = stepTo.ResponseKey;
                if (configuration.FinalResponses.Contains(responseKey) || configuration.TerminalResponses.Contains(responseKey))
                { 
                    actions.Add(GuestActionType.Response);
                }
            }

            return actions;
        }


        /// <summary>
        /// Validates if the user task must wait or the task can continue
        /// </summary>
        /// <param name="stepsTo">Steps to be completed</param>
        /// <param name="config">Configuration of the user task</param>
        /// <returns>Definition if the user task must end</returns>
        private static bool EvaluateEndWaiting(List<FlowStepTo> stepsTo, UserTaskConfiguration config)
        {
            int total = 0;

            // A terminal response wins over every continue behaviour.
            if (stepsTo.Exists(to => to.ResponseKey != null && config.TerminalResponses.Contains(to.ResponseKey)))
            {
                return true;
            }

            switch (config.ContinueBehavior)
            {
                case MultiResponseContinueBehavior.Any:
                    return stepsTo.Exists(to => to.ResponseKey != null && config.FinalResponses.Contains(to.ResponseKey));
                case MultiResponseContinueBehavior.All:
                    // TrueForAll returns true for an empty list, so a task with no assignees
                    // continues under All.
                    return stepsTo.TrueForAll(to => to.ResponseKey != null && config.FinalResponses.Contains(to.ResponseKey));
                case MultiResponseContinueBehavior.Number:
                    // For example, with ContinueBehaviorNumber 2 and final responses from 2 of 5
                    // assignees, the task continues.
                    return stepsTo.FindAll(to => to.ResponseKey != null && config.FinalResponses.Contains(to.ResponseKey)).Count >= config.ContinueBehaviorNumber;
                case MultiResponseContinueBehavior.Percentage:
                    int completed = stepsTo.FindAll(to => to.ResponseKey != null && config.FinalResponses.Contains(to.ResponseKey)).Count;
                    total = stepsTo.Count;
                    // The percentage is rounded before the comparison: 2 of 3 gives 66.67, which
                    // rounds to 67 and passes a threshold of 67. With no assignees, total is 0 and
                    // the division yields NaN, which never passes the threshold.
                    return Math.Round(completed * 100d / total) >= config.ContinueBehaviorNumber;
                default:
                    // An unrecognised behaviour keeps the task waiting.
                    return false;
            }
        }

        /// <summary>
        /// Completes all Flow Steps to execution when a terminal condition is achieved
        /// </summary>
        /// <param name="steps">Flow steps to finalize</param>
        /// <param name="tenantId">Identifier of the tenant</param>
        private void FinalizeAllSteps(List<FlowStepTo> steps, Guid tenantId)
        {
            foreach (FlowStepTo stepTo in steps)
            {
                // Assignees already at 100 and ResponseSent are skipped, which avoids needless
                // writes.
                if (stepTo.Progress != 100 || stepTo.Status != StepToStatus.ResponseSent)
                {
                    stepTo.Progress = 100;
                    stepTo.Status = StepToStatus.ResponseSent;
                    DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId).UpdateProgressAndStatus(stepTo, this.WriteContext);
                }
            }
        }

        /// <summary>
        /// Initializes the executionPoints variables
        /// </summary>
        /// <param name="configuration">Step configuration used to get the executionPoints</param>
        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // A fixed cost for this step type that does not depend on the configuration.
            this.CurrentExecutionPoints = 3.0M;
        }

        public string Subject
        {
            get
            {
                return ((UserTaskConfiguration)this.Configuration).Subject;
            }
        }
    }
}
