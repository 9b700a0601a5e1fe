/*
 * Holds one token string and no other request fields.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;


namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class GuestTokenRequest
    {
        public string Token { get; set; }
    }
}
