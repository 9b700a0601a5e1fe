namespace Fennorix.Web.Mvc.Site.Controllers
{
    public abstract partial class FennorixController
    {
        private SecurityInfo _securityInfo;

        /// <summary>
        /// Created on first use, then kept for the life of this controller instance.
        /// </summary>
        protected SecurityInfo SecurityInfo =>
            _securityInfo ?? (_securityInfo = new SecurityInfo(SessionManager));
    }
}
