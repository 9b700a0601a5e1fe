/*
 * Id and URL of the signing identity attached to a process.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class SignIdentityDTO
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
