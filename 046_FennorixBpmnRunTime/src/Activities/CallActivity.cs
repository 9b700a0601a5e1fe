/*
 * Starts a child flow from a template as one step of a parent flow, optionally after a configured
 * delay, and either continues at once or parks the parent thread until the child ends. Execute
 * runs first and EvaluateWait is re-entered while the thread waits; both route to EvaluateDelay
 * while no child flow exists yet. The current step's StartedFlow is the shared marker: null means
 * the child has not been started, set means later evaluations only poll the child's status. When a
 * waited-for child finishes, its data, roles and attachments are copied back before the parent
 * moves on.
 */
using System;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Exceptions;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Utils;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.BackEnd.Pipeline;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.Bpmn.RunTime.Activities
{
    /// <summary>
    /// Execute and EvaluateWait both branch on thread.CurrentStep.StartedFlow, so that value alone
    /// decides whether a call starts a child flow or only checks on one.
    /// </summary>
    [ManageData]
    [ManageRoles]
    [ManageAttachments]
    public class CallActivity : StepBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CallActivity() : base(new CallActivityConfiguration()){ }

        /// <summary>
        /// Launches the activity execution
        /// </summary>
        /// <param name="thread">Thread of execution</param>
        /// <param name="tenantId">Tenant Identifier</param>
        /// <returns>The step connection used to execute the right activity</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            if (thread.CurrentStep.StartedFlow == null)
            {
                // BeginExecute runs only on the first entry, before any delay wait, so later
                // re-entries through EvaluateWait do not begin the step again.
                BeginExecute(thread);
                CallActivityConfiguration configuration = (CallActivityConfiguration)Configuration;
                return EvaluateDelay(thread, tenantId, configuration);
            }

            // A child flow already exists, so the thread is parked with no timeout and completion
            // is left to EvaluateWait.
            thread.Delay = TimeSpan.MaxValue;
            thread.ThreadStatus = ThreadStatus.Wait;
            return null;
        }

        /// <summary>
        /// Shared by Execute and by EvaluateWait while no child exists, so a delayed step re-checks
        /// its wait date on each evaluation until the date has passed.
        /// </summary>
        private FlowStepConnection EvaluateDelay(FlowThread thread, Guid tenantId, CallActivityConfiguration config)
        {
            if (config.DelayConfiguration != null)
            {
                DateTime dateToWait = StepStartFlow.GetDateToWait(thread, config.DelayConfiguration);
                DateTime now = TimestampFactory.Instance.UTCNow;

                // Example: a wait date of 10:30 with now at 10:00 sets Delay to 30 minutes; a date
                // at or before now falls through and starts the child immediately.
                if (dateToWait > now)
                {
                    thread.Delay = dateToWait.Subtract(now);
                    thread.ThreadStatus = ThreadStatus.Wait;
                    return null;
                }
            }

            // When UseProductionVersion is set, Guid.Empty is passed in place of the configured
            // TemplateVersionId.
            TemplateVersion flowTemplateVersion = StepStartFlow.GetTemplateVersion(config.TemplateId, config.UseProductionVersion ? Guid.Empty : config.TemplateVersionId, tenantId, this.ReadContext);
            // A missing version or one with an empty Id puts the thread in Error and starts
            // nothing.
            if (flowTemplateVersion == null || flowTemplateVersion.Id == Guid.Empty)
            {
                thread.ErrorMessage.AppendLine(String.Format(Fennorix.Bpmn.RunTime.Properties.Resources.CallActivityInvalidTemplate, thread.CurrentStep.Name));
                thread.ThreadStatus = ThreadStatus.Error;
                return null;
            }

            // The data, role and attachment mappings are applied here when the child starts; the
            // same mappings are reused by EvaluateWait to copy results back.
            StepStartFlow.StartFlow(thread, tenantId, flowTemplateVersion, config.FlowName, config.FlowDescription, config.DataMappings, config.RoleMappings, config.AddAttachmentsToChild, config.WaitForCompletion, this.WriteContext, this.ReadContext, this.ActionId);

            if (config.WaitForCompletion)
            {
                // With WaitForCompletion, the thread waits with no timeout, and EvaluateWait later
                // sees StartedFlow set and polls the child.
                thread.Delay = TimeSpan.MaxValue;
                thread.ThreadStatus = ThreadStatus.Wait;
                return null;
            }
            else
            {
                // Fire-and-forget: the step ends now and the parent continues on all standard
                // connectors without reading the child's results.
                EndExecute(thread);
                thread.Delay = TimeSpan.Zero;
                thread.ThreadStatus = ThreadStatus.Active;
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
        }

        /// <summary>
        /// Evaluates the step wait till some events ocurrs and the step execution ends.
        /// </summary>
        /// <param name="thread">Thread of the step</param>
        /// <param name="tenantId">Id of the tenant</param>
        /// <returns>Connection using the standard connectors.</returns>
        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            FlowStep step = thread.CurrentStep;

            if (step.StartedFlow != null)
            {
                //Gets the flow started by this step and validates it status
                DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId).Fill(step.StartedFlow, this.ReadContext);
                // The child is reloaded before its status is read, so each evaluation checks its
                // current stored status.
                if (step.StartedFlow.FlowStatus == FlowStatus.Finished)
                {
                    //Ends the step execution and establish the continue connector to continue the flow execution 
                    CallActivityConfiguration configuration = (CallActivityConfiguration)Configuration;
                    // Only a Finished child has its data, roles and attachments copied into the
                    // parent; an Aborted child skips this copy-back.
                    StepStartFlow.UpdateData(thread.Flow, step.StartedFlow, configuration.DataMappings, tenantId, this.ReadContext);
                    StepStartFlow.UpdateRoles(thread.Flow, step.StartedFlow, configuration.RoleMappings, tenantId, this.ReadContext);
                    StepStartFlow.UpdateAttachments(thread.CurrentStep, thread.Flow, step.StartedFlow, configuration.UpdateAttachmentsFromChild, configuration.IncorporateChildAttachments, tenantId, this.ReadContext);
                    EndExecute(thread);
                    thread.Delay = TimeSpan.Zero;
                    thread.ThreadStatus = ThreadStatus.Active;
                    return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
                }
                else if (step.StartedFlow.FlowStatus == FlowStatus.Aborted)
                {
                    // An aborted child still ends the step and continues the parent on the
                    // standard connectors.
                    EndExecute(thread);
                    thread.Delay = TimeSpan.Zero;
                    thread.ThreadStatus = ThreadStatus.Active;
                    //Ends this step execution
                    return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
                }
                else
                {
                    //Otherwise remains in Wait state until the flow ends
                    thread.Delay = TimeSpan.MaxValue;
                    // ThreadStatus is left unchanged here; only the delay is reset to no timeout.
                    return null;
                }
            }
            else
            {
                // No child yet means the step is still in its delay wait, so the delay is
                // evaluated again.
                CallActivityConfiguration configuration = (CallActivityConfiguration)Configuration;
                return EvaluateDelay(thread, tenantId, configuration);
            }
        }

        /// <summary>
        /// Initializes the executionPoints variables
        /// </summary>
        /// <param name="configuration">Step configuration used to get the executionPoints</param>
        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // The value is fixed and does not depend on the configuration passed in.
            this.CurrentExecutionPoints = 5.0M;
        }

    }
}
