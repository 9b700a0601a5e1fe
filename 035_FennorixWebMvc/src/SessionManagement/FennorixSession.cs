using System;
using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.Web.Mvc.SessionManagement
{
    /// <summary>
    /// The portal user's back-end session.
    /// </summary>
    [Serializable]
    public class FennorixSession : FennorixSessionBase
    {
        /// <summary>
        /// All the state is set up by the base class from the back end's session response.
        /// </summary>
        public FennorixSession(SessionResponse session) : base(session)
        {
        }
    }
}
