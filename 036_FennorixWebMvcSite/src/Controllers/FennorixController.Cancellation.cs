using System;
using System.Threading;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public abstract partial class FennorixController
    {
        /// <summary>
        /// The token, tripped too when the client disconnects (where the host tells of it).
        /// </summary>
        protected CancellationToken LinkCancellationAndDisconnectedToken(CancellationToken cancellationToken)
        {
            try
            {
                return CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, Response.ClientDisconnectedToken).Token;
            }
            catch (Exception e) when (e is NotImplementedException || e is PlatformNotSupportedException)
            {
                return cancellationToken;
            }
        }
    }
}
