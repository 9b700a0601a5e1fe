using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// CustomForm Action gateway
    /// </summary>
    public class CustomFormActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to get CustomForm info
        /// </summary>
        private CustomFormAction CustomFormAction
        {
            // A new instance is built per access and bound to the current ActionId.
            get { return new CustomFormAction(ActionId); }
        }

        /// <summary>
        /// Gets a Flow Request Custom Form
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public CustomFormMessage GetStartFlowCustomForm(NewFlowRequest req)
        {
            // The start form depends on the template and its version, since no flow exists yet.
            // The other forms are keyed by FlowId.
            return CustomFormAction.GetStartFlowCustomFormById(req.TemplateId, req.VersionId);
        }

        /// <summary>
        /// Gets a Flow Info Custom Form
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public CustomFormMessage GetFlowCustomForm(FlowRequest req)
        {
            return CustomFormAction.GetFlowCustomFormById(req.FlowId);
        }

        /// <summary>
        /// Gets a Flow Edit Custom Form
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public CustomFormMessage GetFlowEditCustomForm(FlowRequest req)
        {
            return CustomFormAction.GetFlowEditCustomFormById(req.FlowId);
        }

        /// <summary>
        /// Gets a Task Response Custom Form
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public CustomFormMessage GetTaskResponseCustomForm(TaskRequest req)
        {
            // A task form is keyed by both FlowId and FlowStepId, because one flow can hold many
            // steps.
            return CustomFormAction.GetTaskResponseCustomFormById(req.FlowId, req.FlowStepId);
        }
    }
}
