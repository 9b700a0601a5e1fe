using Fennorix.BPM.Mvc.Actions;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public abstract partial class BPMController
    {
        /// <summary>
        /// Each read returns ClientActions.Instance; no controller keeps its own.
        /// </summary>
        protected static ClientActions ClientActions => ClientActions.Instance;
    }
}
