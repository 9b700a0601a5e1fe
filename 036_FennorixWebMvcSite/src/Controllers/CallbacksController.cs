/*
 * Receives the return from an external signature step for guests: it finalizes the waiting steps
 * linked to the token, then shows a success or error message box depending on the reported status.
 */
using System.Web.Mvc;
using Fennorix.Web.Mvc.Site.Areas.CustomForms.ViewModels;
using Fennorix.Web.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Authentication.Attributes;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class CallbacksController : FennorixController
    {
	    [HttpGet]
	    [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
	    public ActionResult TuID(string token, string status)
	    {
		    FlowActions.FinalizeWaitingStepsAsGuest(token); //we don't use the return

		    DisplayMessageBoxModel errorMsg;
			// Only the exact string "finished" counts as success; any other status, including
			// null, shows the error message.
			if (status == "finished")
		    {
				 errorMsg = new DisplayMessageBoxModel()
				            {
					            Title = Resources.TuIDSignatureSuccessTitle,
								Message = Resources.TuIDSignatureSuccessMessage,
								Icon = "TuIDSignatureSuccessIcon"
				            };
			}
			else
			{
				errorMsg = new DisplayMessageBoxModel()
				           {
					           Title = Resources.TuIDSignatureErrorTitle,
					           Message = Resources.TuIDSignatureErrorMessage,
					           Icon = "TuIDSignatureErrorIcon"
				           };
			}
		    
		    return View("TuIDCallback", errorMsg);
	    }	   

    }
}
