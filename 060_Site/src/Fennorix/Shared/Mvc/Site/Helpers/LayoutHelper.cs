namespace Fennorix.Shared.Mvc.Site.Helpers
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Web.Configuration;

    /// <summary>
    /// Provides helpers for the layout shown in the header of the web sites
    /// </summary>
    public static class LayoutHelper
    {
        /// <summary>
        /// The default gravatar size
        /// </summary>
        private static readonly string DefaultGravatarSize = "80";

        /// <summary>
        /// The gravatar Url constant
        /// </summary>
        private static readonly string GravatarUrlConstant = "MyGravatarURL";

        /// <summary>
        /// Gets the MD5 hashed Url of the image.
        /// </summary>
        /// <param name="userEmail">The user email</param>
        /// <returns>The image url routed </returns>
        public static string GetGravatarUrl(string userEmail)
        {
            // An empty hash is kept for a null or empty address, so the result is still the
            // configured base address plus the query string.
            string emailHash = string.Empty;
            if (!string.IsNullOrEmpty(userEmail))
            {
                using (var hasher = MD5.Create())
                {
                    // Trimming and lowering first makes addresses that differ only in case or
                    // surrounding spaces map to the same hash.
                    var cleanedUserEmail = userEmail.Trim().ToLower();
                    var hashedEmail = hasher.ComputeHash(Encoding.Default.GetBytes(cleanedUserEmail));
                    var hashResult = BitConverter.ToString(hashedEmail);
                    // BitConverter gives pairs joined by dashes, so they are removed and lowered
                    // to form a 32 character hex string.
                    var emailHashresult = hashResult.Replace("-", string.Empty).ToLowerInvariant();
                    emailHash = emailHashresult;
                }
            }

            string gravatarUrl = WebConfigurationManager.AppSettings[GravatarUrlConstant];
            // The size is fixed at 80 and identicon is asked for as the fallback image.
            return gravatarUrl + emailHash + "?d=identicon&s=" + DefaultGravatarSize;
        }
    }
}
