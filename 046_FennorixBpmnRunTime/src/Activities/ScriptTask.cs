/*
 * Runs script code for the current step through an external code executer and continues on the
 * standard connectors. The thread is marked Executing, with its tenant set, before anything runs.
 * On SaaS installations, code flagged by CodeAnalysisHelper is rejected before execution. Script
 * failures go to the error connector when one is set, and otherwise fail the thread.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Scripting;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Steps.RunTime.RemoteScripting;
using Fennorix.Steps.RunTime.Scripting;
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
    public class ScriptTask : StepBase
    {
        public ScriptTask()
            : base(new ScriptTaskConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            var configuration = (ScriptTaskConfiguration)Configuration;
            string code = configuration.Code;
            ScriptingLanguage language = configuration.Language;

            thread.ThreadStatus = ThreadStatus.Executing;
            thread.Delay = TimeSpan.Zero;
            thread.TenantId = tenantId;

            // This check sits outside the try block, so a rejected script throws
            // FunctionalException to the caller instead of taking the error connector.
            if (InstallationManager.Instance.GetInstallationType() == InstallationType.SaaS)
            {
                if (CodeAnalysisHelper.CheckPotentiallyDangerousCode(code))
                {
                    throw new FunctionalException(Common.Properties.Resources.UnknownAssembliesCodeExecutionErrorMessage);
                }
            }            

            // Empty or whitespace-only code skips execution and goes straight to the standard
            // connectors.
            if (!string.IsNullOrWhiteSpace(code))
            {
                try
                {
                    ThreadContext context = ScriptingCompiler.GetContext(thread, tenantId);

                    // The script is named "ScriptTask" followed by the template step's id. It runs
                    // with a host built from this step's action id and its read and write
                    // contexts.
                    ExternalCodeExecuterClient.RunScriptCode(new RunHost(ActionId, thread, tenantId, this.ReadContext, this.WriteContext), thread, context, code, language, $"ScriptTask{thread.CurrentStep.TemplateStep.Id}");
                }
                catch(Exception exc)
                {
                    string errorMessage = string.Format(
                        Fennorix.Bpmn.RunTime.Properties.Resources.ResourceManager.GetString("ScriptTaskError", Thread.CurrentThread.CurrentCulture),
                        thread.CurrentStep.Name,
                        exc.Message);

                    thread.ErrorMessage.AppendLine(errorMessage);

                    if (!(exc is TechnicalException))
                    {
                        Tracer.Instance.Trace(errorMessage, exc);
                    }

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

            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // A base of 1 execution point plus 0.1 per second, the same pair ServiceTask uses for
            // integrations that are not built in.
            CurrentExecutionPoints = 1m;
            VariableExecutionPointsPerSecond = 0.1m;
        }
    }
}
