/*
 * Holds one token string sent by a guest caller.
 */
using Qframework.BackEnd.Messages.Interfaces;


namespace Fennorix.BusinessLayer.Messages.Engine
{
    public class FlowStepOperationAsGuestRequest
    {
        public string Token { get; set; }
    }
}
