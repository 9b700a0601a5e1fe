/*
 * Passes straight through while switching the flow's stage. Execute begins and ends the step,
 * updates the current stage from configuration and continues on all standard connectors. Rollback
 * undoes the base step work first and then the stage change.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Security;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;

namespace Fennorix.Bpmn.RunTime.Events
{
    public class IntermediateEvent : StepBase
    {
        public IntermediateEvent()
            : base(new IntermediateEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            EndExecute(thread);
            var configuration = (IntermediateEventConfiguration)Configuration;
            // StageId and ResumePreviousStage from configuration drive the stage update, with both
            // the read and the write contexts passed.
            StageHelper.UpdateCurrentStage(thread, configuration.StageId, configuration.ResumePreviousStage, tenantId, ReadContext, WriteContext);
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        public override void Rollback(FlowThread thread, SessionInfo sessionInfo)
        {
            base.Rollback(thread, sessionInfo);
            // The stage rollback runs after the base rollback and takes the tenant from the
            // session.
            StageHelper.Rollback(thread, ReadContext, sessionInfo.TenantId, WriteContext);
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 0.0m;
        }
    }
}
