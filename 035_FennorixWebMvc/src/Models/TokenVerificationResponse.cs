using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The reCAPTCHA service's answer to a token verification.
    /// </summary>
    public class TokenVerificationResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error-codes")]
        public List<string> ErrorCodes { get; set; } = new List<string>();
    }
}
