using Fennorix.BPM.Mvc.SessionManagement;

namespace Fennorix.BPM.Mvc.Actions
{
    public class DataSourceActions : BPMActions
    {
        public DataSourceActions(BPMSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
