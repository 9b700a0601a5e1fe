/*
 * Signing details of a process: a list of labels and the signer identity.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.DTOs
{
    public class SigningInformationDTO
    {
        public List<string> Labels { get; set; }
        public SignIdentityDTO SignIdentity { get; set; }
    }
}
