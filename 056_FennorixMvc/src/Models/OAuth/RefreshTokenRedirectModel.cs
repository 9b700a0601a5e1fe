/*
 * Holds the outcome of a refresh-token redirect; the private setters mean it is built through the
 * Error and Success factories.
 */
namespace Fennorix.Mvc.Models.OAuth
{
    public class RefreshTokenRedirectModel
    {
        public string RefreshToken { get; private set; }

        public string AuthorizedUser { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsAuthorized { get; private set; }

        /// <summary>
        /// An error leaves RefreshToken and AuthorizedUser null, and the message defaults to empty.
        /// </summary>
        public static RefreshTokenRedirectModel Error(string errorMessage = "")
        {
            return new RefreshTokenRedirectModel
            {
                IsAuthorized = false,
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// Success leaves ErrorMessage null; IsAuthorized tells the two shapes apart.
        /// </summary>
        public static RefreshTokenRedirectModel Success(string refreshToken, string authorizedUser = "")
        {
            return new RefreshTokenRedirectModel
            {
                IsAuthorized = true,
                RefreshToken = refreshToken,
                AuthorizedUser = authorizedUser
            };
        }
    }
}
