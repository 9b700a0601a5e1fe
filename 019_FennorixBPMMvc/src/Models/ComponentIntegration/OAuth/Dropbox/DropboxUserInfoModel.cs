/*
 * Holds a Dropbox account's id, email and verification flag; the JSON names map the snake_case
 * fields account_id and email_verified onto these properties.
 */
using System;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration.OAuth.Dropbox
{
    [Serializable]
    public class DropboxUserInfoModel
    {
        [JsonProperty("account_id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public bool EmailVerified { get; set; }
    }
}
