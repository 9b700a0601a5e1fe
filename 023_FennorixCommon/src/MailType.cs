/*
 * Enumerates mail message kinds; member numbers follow declaration order.
 */
namespace Fennorix.Common
{
    public enum MailType
    {
        InteractiveStepMessage,
        InteractiveActionMessage,
        FixedBodyMessage,
        FixedBodyErrorMessage,
        CustomMessage,
        StageAlert,
        FlowDetails,
        WelcomeMessage,
        /// <summary>
        /// Guest counterparts of the two interactive message kinds above.
        /// </summary>
        GuestInteractiveStepMessage,
        GuestInteractiveActionMessage
    }
}
