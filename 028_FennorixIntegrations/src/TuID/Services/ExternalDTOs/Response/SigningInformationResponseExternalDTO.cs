/*
 * Holds a process's signing information: a list of label strings and the sign_identity object
 * naming the identity service used.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    internal class SigningInformationResponseExternalDTO
    {
        [JsonProperty("labels")]
        public List<string> Labels { get; set; }

        [JsonProperty("sign_identity")]
        public SignIdentityResponseExternalDTO SignIdentity { get; set; }
    }
}
