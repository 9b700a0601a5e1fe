/*
 * Makes steps of this kind non-executable. Execute fails the thread, adds the NotAnExecutableStep
 * message to its error text and returns null, so no connection is followed. Zero execution points
 * are set for it.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Artifacts;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Properties;

namespace Fennorix.Bpmn.RunTime.Artifacts
{
    public class DataStoreReference : StepBase
    {
        public DataStoreReference()
            : base(new DataStoreReferenceConfiguration())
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
