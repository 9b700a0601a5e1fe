/*
 * Checks a reCAPTCHA token against a remote verification service, using keys and URLs read from
 * app settings. ValidateReCAPTCHA does nothing unless IsEnabled is true. Otherwise it calls
 * VerifyTokenAsync, which sends a GET request and parses the JSON reply. A failed check becomes a
 * TechnicalException listing the returned error codes, while an empty token or a non-success HTTP
 * status raises a FunctionalException.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Helpers {
    public static class ReCAPTCHAHelper
    {
        /// <summary>
        /// Static readonly fields are read once, when the class is first used, so later setting
        /// changes are not picked up.
        /// </summary>
        private static readonly string ApiKey = ConfigurationManager.AppSettings["ReCaptcha.ApiKey"];
        private static readonly string VerificationUrl = ConfigurationManager.AppSettings["ReCaptcha.VerificationUrl"];
        public static readonly string SiteKey = ConfigurationManager.AppSettings["ReCaptcha.SiteKey"];
        public static readonly string RenderUrl = ConfigurationManager.AppSettings["ReCaptcha.RenderUrl"];
        public static readonly string HiddenTokenKey = "recaptcha-token";

        /// <summary>
        /// Valida el token
        /// </summary>
        /// <param name="token">Token a validar</param>
        public static async Task ValidateReCAPTCHA(string token)
        {
            if (IsEnabled)
            {
                TokenVerificationResponse tokenVerificationResult = await VerifyTokenAsync(token);
                if (!tokenVerificationResult.Success)
                {
                    // Error codes are joined with " | ", so codes "a" and "b" give "a | b", which
                    // is added after a colon to the resource message.
                    string innerMessage = string.Join(" | ", tokenVerificationResult.ErrorCodes.ToArray());
                    throw new TechnicalException(Fennorix.Web.Mvc.Properties.Resources.RecaptchaTokenValidationError + ":" + innerMessage);
                }
            }
        }

        private static async Task<TokenVerificationResponse> VerifyTokenAsync(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new FunctionalException(Fennorix.Web.Mvc.Properties.Resources.InvalidRecaptchaToken);
            }

            // VerificationUrl is a format string: {0} takes the API key and {1} the escaped token,
            // so characters like '&' or '+' in the token cannot break the query.
            string url = string.Format(VerificationUrl, ApiKey, Uri.EscapeDataString(token));
            using (HttpClient client = new HttpClient())
            {
                var httpResponseMessage = await client.GetAsync(url);
                if (!httpResponseMessage.IsSuccessStatusCode)
                {
                    throw new FunctionalException(Fennorix.Web.Mvc.Properties.Resources.AnErrorOccurredReCAPTCHAService);
                }
                return GlobalizationHelper.ParseJsonWithInheritance<TokenVerificationResponse>(await httpResponseMessage.Content.ReadAsStringAsync());
            }
        }

        public static bool IsEnabled
        {
            // If either key is missing or empty, validation is turned off, and every token is
            // accepted without a call.
            get { return !string.IsNullOrEmpty(SiteKey) && !string.IsNullOrEmpty(ApiKey); }
        }
    }
}
