/*
 * First step of a flow: it completes at once, sets the current stage from configuration and
 * continues on all standard connectors. It allows guests and offers them the ExecuteStep action
 * when the flow's starter is a guest. Its execution points differ for guest and non-guest runs.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;
using System.Collections.Generic;

namespace Fennorix.Bpmn.RunTime.Events
{
    public class StartEvent : StepBase
    {
        public override bool AllowsGuests 
        {
            get
            {
                return true;
            }
        }
        
        public StartEvent()
            : base(new StartEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            EndExecute(thread);
            var configuration = (StartEventConfiguration)Configuration;
            StageHelper.UpdateCurrentStage(thread, configuration.StageId, tenantId, ReadContext, WriteContext);
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        public override decimal GetExecutionPoints(bool isGuestExecution)
        {
            // Guest execution costs 20 points, any other costs 10.
            if (isGuestExecution)
                return 20.0m;
            return 10.0m;
        }

        public override List<GuestActionType> GetGuestActions(FlowThread thread)
        {
            var actions = new List<GuestActionType>();
            // Only a guest starter gets ExecuteStep. Otherwise an empty list is returned, never
            // null.
            if (thread.Flow.StarterUser.IsGuest)
                actions.Add(GuestActionType.ExecuteStep);
            return actions;
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 10.0m;
            // Points are fixed at 10 here and are not re-evaluated when the step executes.
            EvaluatePointsOnStepExecution = false;
        }
    }
}
