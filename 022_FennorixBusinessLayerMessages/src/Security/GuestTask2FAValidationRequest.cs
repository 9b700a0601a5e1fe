/*
 * Request pairing a guest task token with an Hotp code.
 */
namespace Fennorix.BusinessLayer.Messages.Security
{
    public class GuestTask2FAValidationRequest
    {
        public string Token { get; set; }
        public string Hotp { get; set; }
    }
}
