namespace Fennorix.Integrations.OAuth
{
    using System;

    /// <summary>
    /// Token details of an OAuth connection and its organizer email.
    /// </summary>
    public class OAuthConnection
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the type of the token.
        /// </summary>
        /// <value>
        /// The type of the token.
        /// </value>
        public string TokenType { get; set; }

        /// <summary>
        /// Gets or sets the scope.
        /// </summary>
        /// <value>
        /// The scope.
        /// </value>
        public string Scope { get; set; }

        /// <summary>
        /// Gets or sets the organizer email.
        /// </summary>
        /// <value>
        /// The organizer email.
        /// </value>
        public string OrganizerEmail { get; set; }
    }
}
