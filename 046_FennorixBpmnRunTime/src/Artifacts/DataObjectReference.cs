/*
 * Marks steps of this kind as not executable. Running one fails the thread, appends the
 * NotAnExecutableStep message and returns null, so the flow goes no further from it. The step
 * carries zero execution points.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Artifacts;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Properties;

namespace Fennorix.Bpmn.RunTime.Artifacts
{
    public class DataObjectReference : StepBase
    {
        public DataObjectReference()
            : base(new DataObjectReferenceConfiguration())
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
