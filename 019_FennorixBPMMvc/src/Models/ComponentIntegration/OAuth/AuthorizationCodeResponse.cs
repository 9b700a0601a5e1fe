/*
 * Holds the code and state values returned by an OAuth authorization response.
 */
namespace Fennorix.BPM.Mvc.Models.ComponentIntegration.OAuth
{
    public class AuthorizationCodeResponse
    {
        public string Code { get; set; }

        public string State { get; set; }
    }
}
