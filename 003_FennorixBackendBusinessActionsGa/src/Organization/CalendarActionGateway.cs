/*
 * Forwards a VoidRequest to a CalendarAction built per call from the inherited ActionId and
 * returns its CalendarMessage unchanged, adding no checks of its own.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Organization
{
    using Qframework.BackEnd.Messages;
    using Fennorix.BackEnd.BusinessActions.Organization;
    using Fennorix.BusinessLayer.Messages.Organization;

    public class CalendarActionGateway : BaseGateway
    {
        private CalendarAction CalendarAction => new CalendarAction(ActionId);

        public CalendarMessage GetCalendars(VoidRequest req)
        {
            return CalendarAction.GetCalendars(req);
        }
    }
}
