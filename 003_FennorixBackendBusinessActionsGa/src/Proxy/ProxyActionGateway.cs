/*
 * Returns, unchanged, the byte array that a ProxyAction built per call from the inherited ActionId
 * produces for a ProxyRequest.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Proxy
{
    using Qframework.BusinessLayer.Messages.Proxy;
    using Fennorix.BackEnd.BusinessActions.Proxy;

    public class ProxyActionGateway : BaseGateway
    {
        private ProxyAction ProxyAction => new ProxyAction(ActionId);

        public byte[] GetCSharpActionsProxy(ProxyRequest req)
        {
            return ProxyAction.GetCSharpActionsProxy(req);
        }
    }
}
