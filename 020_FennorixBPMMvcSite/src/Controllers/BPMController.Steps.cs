namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public abstract partial class BPMController
    {
        /// <summary>
        /// A const: the value is copied from GlobalConstants when this is compiled.
        /// </summary>
        protected const string JsonContentType = GlobalConstants.JsonContentType;
    }
}
