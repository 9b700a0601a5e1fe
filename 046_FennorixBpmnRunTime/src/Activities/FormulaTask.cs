/*
 * Applies the configured formula operations to the flow's data in order, then moves on through the
 * standard connectors, or through the error connector on failure. Each operation runs in the
 * configured time zone, or in the server's local zone when none is set, between BeginExecute and
 * EndExecute.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Bpmn.RunTime.Properties;
using Qframework.Common;
using Qframework.Common.Exceptions;
using System;
using System.Text;
using System.Threading;

namespace Fennorix.Bpmn.RunTime.Activities
{
    [ManageData]
    [ManageRoles]
    public class FormulaTask : StepBase
    {
        public FormulaTask()
            : base(new FormulaTaskConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            var configuration = (FormulaTaskConfiguration)Configuration;

            // Counts the operations that completed, so the error message tells how many ran before
            // the failure; if the third operation throws, it reports 2.
            int operationsNumber = 0;
            
            try
            {
                BeginExecute(thread);

                foreach(Steps.Configuration.Formula.Operation operation in configuration.Operations)
                {
                    StepFormula.Operate(operation, thread.Flow, String.IsNullOrEmpty(configuration.TimeZone) ? TimeZoneInfo.Local.Id : configuration.TimeZone);

                    operationsNumber++;
                }

                EndExecute(thread);

                thread.ThreadStatus = ThreadStatus.Active;
                thread.Delay = TimeSpan.Zero;

                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            catch (Exception exc)
            {
                string errorMessage = string.Format(
                    RunTime.Properties.Resources.ResourceManager.GetString("FormulaTaskError", Thread.CurrentThread.CurrentCulture),
                    operationsNumber,
                    thread.CurrentStep.Name,
                    exc.Message);

                thread.ErrorMessage.AppendLine(errorMessage);

                if (!(exc is TechnicalException))
                {
                    Tracer.Instance.Trace(errorMessage, exc);
                }

                // With an error connector set, the thread status is left as it is and the flow
                // follows "_Error". Without one, the thread fails and null stops it. EndExecute is
                // skipped on both paths.
                if (!string.IsNullOrEmpty(configuration.ErrorConnector))
                {
                    return new FlowStepConnection("_Error");
                }
                else
                {
                    thread.ThreadStatus = ThreadStatus.Failed;

                    return null;
                }
            }
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            CurrentExecutionPoints = 5m;
        }
    }
}
