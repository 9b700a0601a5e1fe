/*
 * Runs the integration chosen in the configuration for the current step and continues on the
 * standard connections. A failure is written to the thread's error text, then routed to the error
 * connection when an error connector is set; otherwise the thread fails. An empty IntegrationId
 * runs nothing and simply continues.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Interfaces;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Steps.RunTime.Integrations;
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
    [ManageAttachments]
    public class ServiceTask : StepBase
    {
        public ServiceTask()
            : base(new ServiceTaskConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            var configuration = (ServiceTaskConfiguration)Configuration;

            if (configuration.IntegrationId != Guid.Empty)
            {
                IntegrationRunner integrationController = new IntegrationRunner(configuration, ActionId, tenantId, thread, ReadContext, WriteContext);

                try
                {
                    integrationController.Execute();
                }
                catch(Exception exc)
                {
                    LogException(thread, exc);
                    
                    // The error connector only has to be non-empty; its value is not used here.
                    if (!string.IsNullOrEmpty(configuration.ErrorConnector))
                    {
                        return ErrorConnection;
                    }
                    else
                    {
                        thread.ThreadStatus = ThreadStatus.Failed;

                        return null;
                    }
                }
            }

            return StandardConnections;
        }

        /// <summary>
        /// Formats the ServiceTaskError resource with the step name and exception message, appends
        /// it to the thread, and traces only exceptions that are not TechnicalException.
        /// </summary>
        private static void LogException(FlowThread thread, Exception exc)
        {
            string errorMessage = string.Format(
                RunTime.Properties.Resources.ResourceManager.GetString("ServiceTaskError", Thread.CurrentThread.CurrentCulture),
                thread.CurrentStep.Name,
                exc.Message);

            thread.ErrorMessage.AppendLine(errorMessage);

            if (!(exc is TechnicalException))
            {
                Tracer.Instance.Trace(errorMessage, exc);
            }
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // Reads the step's own Configuration property rather than the parameter. Built-in
            // integrations cost a flat 10 points with no per-second part; others cost 1 point plus
            // 0.1 per second.
            if (((ServiceTaskConfiguration)Configuration).IsBuiltIn)
            {
                CurrentExecutionPoints = 10m;
                VariableExecutionPointsPerSecond = 0m;
            }
            else
            {
                CurrentExecutionPoints = 1m;
                VariableExecutionPointsPerSecond = 0.1m;
            }                
        }
    }
}
