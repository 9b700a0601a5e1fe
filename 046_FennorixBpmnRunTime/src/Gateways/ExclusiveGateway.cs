/*
 * Routes a thread down one path. When diverging, it evaluates conditions in configured order and
 * the first true one selects its next step. If none is true, it uses the "_Default" connector when
 * a default connector is configured, and otherwise aborts the thread with a localized error. Other
 * behaviors pass through on all standard connectors.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Bpmn.RunTime.Properties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Steps.RunTime.Evaluation;
using System;
using System.Threading;

namespace Fennorix.Bpmn.RunTime.Gateways
{
    [ManageData]
    public class ExclusiveGateway : StepBase
    {
        public ExclusiveGateway()
            : base(new ExclusiveGatewayConfiguration())
        {
        }

        /// <summary>
        /// Routes to the connections according to the definition of the divergence conditions.
        /// </summary>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            var configuration = (ExclusiveGatewayConfiguration)Configuration;
            // Ready and zero delay are set up front; only the error branch replaces the status,
            // with AbortedError.
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            if (configuration.Behavior == GatewayBehavior.Diverging)
            {
                // Evaluation stops at the first match. With A false, B true and C true, the thread
                // goes only to B's next step and C is never evaluated.
                foreach (var cond in configuration.DivergenceConfiguration.EvaluationConditions)
                {
                    bool evalCondition = Evaluator.Evaluate(cond.Query, thread, tenantId, ReadContext);
                    if (evalCondition)
                        return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames(), new Guid[] { cond.NextStep });
                }
                if (!string.IsNullOrEmpty(configuration.DivergenceConfiguration.DefaultConnector))
                    return new FlowStepConnection("_Default");
                // The message is read from resources in the current thread's culture and appended
                // to any existing error text.
                thread.ErrorMessage.AppendLine(Resources.ResourceManager.GetString("GatewayUndefinedDefault", Thread.CurrentThread.CurrentCulture));
                thread.ThreadStatus = ThreadStatus.AbortedError;
                return null;
            }
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 2.0m;
        }
    }
}
