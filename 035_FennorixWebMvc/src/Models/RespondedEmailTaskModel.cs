/*
 * Extends the responded-task model with the email reply text and subject. It maps a business-layer
 * email response onto the model field by field.
 */
using Fennorix.BusinessLayer.Messages.Flows;

namespace Fennorix.Web.Mvc.Models
{
    public class RespondedEmailTaskModel : RespondedTaskModel
    {
        public string ResponseText { get; set; }
        public string Subject { get; set; }

        /// <summary>
        /// Only the five listed fields are copied; any other inherited members keep their default
        /// values.
        /// </summary>
        public static RespondedEmailTaskModel From(RespondEmailTaskResponse response)
        {
            var model = new RespondedEmailTaskModel
            {
                FlowStepId = response.FlowStepId,
                FlowStepToId = response.FlowStepToId,
                ResponseText = response.ResponseText,
                ConfirmationMessageToUser = response.ConfirmationMessageToUser,
                Subject = response.Subject
            };
            return model;
        }
    }
}
