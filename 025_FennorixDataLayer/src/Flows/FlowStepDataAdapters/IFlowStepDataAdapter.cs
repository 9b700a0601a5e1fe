using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Flows.FlowStepDataAdapters
{
    /// <summary>
    /// A DataAdapter for accessing FlowStep objects.
    /// </summary>
    public interface IFlowStepDataAdapter : IDataAdapter<FlowStep>
    {
        #region ' Interface '

        /// <summary>
        /// Loads the recipient records of the step into the step object.
        /// </summary>
        void FillFlowStepTo(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Resolves who receives the step in this flow, matched by its template step id.
        /// </summary>
        List<SecurityMember> GetFlowStepRecipients(Flow flow, System.Guid templateStepId, DataAccessContext context);

        /// <summary>
        /// Resolves recipients for one template action within an existing flow step.
        /// </summary>
        List<SecurityMember> GetFlowStepActionsRecipients(FlowStep flowStep, TemplateStepAction templateStepAction, DataAccessContext context);

        /// <summary>
        /// Returns address strings of recipients outside the organization, kept apart from security
        /// members.
        /// </summary>
        List<string> GetFlowStepExternalRecipients(Flow flow, System.Guid templateStepId, DataAccessContext context);


        /// <summary>
        /// Gets the flow step by name and step type
        /// </summary>
        /// <param name="flow">The flow.</param>
        /// <param name="flowStepName">The external name of the template step.</param>
        /// <param name="stepType"></param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        FlowStep GetFlowStep(Fennorix.BusinessLayer.Flows.Flow flow, string flowStepName, StepType stepType, DataAccessContext context);

        /// <summary>
        /// Reads with readContext and writes with writeContext, so the two may be separate
        /// connections; addresses that cannot be used come back in invalidExternalAddressees
        /// instead of failing the call.
        /// </summary>
        void CreateFlowStepTo(FlowStep flowStep, string subject, DataAccessContext readContext, DataAccessContext writeContext, out List<string> invalidExternalAddressees);

        /// <summary>
        /// Updates the flow step to.
        /// </summary>
        /// <param name="flowStep">The flow step.</param>
        /// <param name="context">The context for writing.</param>
        void UpdateFlowStepTo(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Starts the given step again for the same flow.
        /// </summary>
        void Renew(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Creates the next step.
        /// </summary>
        /// <param name="flowStep">The flow step.</param>
        /// <param name="outputConnector">The output connector used for finding the next step.</param>
        /// <param name="context">The context.</param>
        FlowStep CreateNextStep(FlowStep flowStep, FlowStepConnection outputConnector, DataAccessContext context);

        /// <summary>
        /// Creates the next steps. (the outputConnector refers to a Flow Step operating in the parallel mode)
        /// </summary>
        /// <param name="flowStep">The flow step.</param>
        /// <param name="outputConnector">The output connector.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<FlowStep> CreateNextSteps(FlowStep flowStep, FlowStepConnection outputConnector, DataAccessContext context);

        /// <summary>
        /// Fills the flow step actions.
        /// </summary>
        /// <param name="flowStep">The flow step.</param>
        /// <param name="context">The context</param>
        void FillFlowStepActions(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Inserts the flow step action (assigns the action to the step and set its parameters)
        /// </summary>
        /// <param name="flowStepAction">The flow step action.</param>
        /// <param name="context">The context.</param>
        void InsertFlowStepAction(FlowStepAction flowStepAction, DataAccessContext context);

        /// <summary>
        /// Checks whether the step is already stored, so a caller can choose between insert and
        /// update.
        /// </summary>
        bool Exists(FlowStep step, DataAccessContext context);

        /// <summary>
        /// Saves which stage the step belongs to.
        /// </summary>
        void UpdateFlowStage(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Clears the responses recorded by the step's recipients, so they can answer again.
        /// </summary>
        void ResetStepTosResponse(FlowStep flowStep, DataAccessContext context);
        #endregion
    }
}
