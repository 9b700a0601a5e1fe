/*
 * Returns the bytes of an assembly looked up by name. The string in the request's Item goes to a
 * new AssemblyAction built from the inherited ActionId, and the action's byte array comes back
 * unchanged.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class AssemblyActionGateway : BaseGateway
    {
        AssemblyAction AssemblyAction { get { return new AssemblyAction(ActionId); } }

        public byte[] GetAssembly(GenericItemRequest<string> req)
        {
           return AssemblyAction.GetAssemblyByName(req.Item);
        }
    }
}
