/*
 * Maps a Twilio message reply's sid, status and error code, and derives failure from the last two.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.WhatsApp
{
    public class TwilioResponse
    {
        [JsonProperty("sid")]
        public string Sid { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("error_code")]
        public string ErrorCode { get; set; }

        public bool IsError
        {
            get
            {
                // A reply carrying both an error code and a status counts as success.
                return !string.IsNullOrEmpty(this.ErrorCode) && string.IsNullOrEmpty(this.Status);
            }
        }
    }
}
