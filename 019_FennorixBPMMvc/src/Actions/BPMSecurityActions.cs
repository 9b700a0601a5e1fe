using Fennorix.BPM.Mvc.SessionManagement;

namespace Fennorix.BPM.Mvc.Actions
{
    public class BPMSecurityActions : BPMActions
    {
        public BPMSecurityActions(BPMSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
