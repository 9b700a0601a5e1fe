/*
 * Treats steps of this kind as not runnable. Execute sets the thread to Failed, appends the
 * NotAnExecutableStep message and returns null, so the flow stops here. Its execution points are
 * zero.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Artifacts;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Properties;

namespace Fennorix.Bpmn.RunTime.Artifacts
{
    public class Group : StepBase
    {
        public Group()
            : base(new GroupConfiguration())
        {
        }
        
        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            thread.ThreadStatus = ThreadStatus.Failed;
            thread.ErrorMessage.AppendLine(Resources.NotAnExecutableStep);

            return null;
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            CurrentExecutionPoints = 0;
        }
    }
}
