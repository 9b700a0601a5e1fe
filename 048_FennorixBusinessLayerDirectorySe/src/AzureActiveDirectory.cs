/*
 * Authenticates users against a cloud directory by asking MSAL for a token with their username and
 * password. Each public method builds a new public client application from the client id, audience
 * name and tenant id stored by the constructor. The only state shared between instances is the
 * static scope array. LogOnUser turns two specific service error codes into a false result and
 * rethrows every other failure. ExistsUser asks a newly built application for an account with the
 * given identifier.
 */
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Microsoft.Identity.Client;
using System;
using System.Net;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    public class AzureActiveDirectory : IDirectoryService
    {
        private readonly string clientId;
        private readonly string authorityAudience;
        private readonly string directoryId;
        /// <summary>
        /// These codes are searched for as substrings of the service exception message in
        /// LogOnUser; finding either one gives a false result instead of an exception.
        /// </summary>
        private readonly string _aadInvalidUser = "AADSTS50034";
        private readonly string _aadBadPassword = "AADSTS50126";
        /// <summary>
        /// Static, so every instance shares it: GetScopes reads it on each token request, and
        /// SetScopes would replace it for all instances at once.
        /// </summary>
        private static string[] scopes = { "user.read" };

        private static string[] GetScopes()
        {
            return scopes;
        }

        private static void SetScopes(string[] value)
        {
            scopes = value;
        }

        public AzureActiveDirectory(Guid clientId, string authorityAudience, Guid? directoryId)
        {
            this.clientId = clientId.ToString();
            this.authorityAudience = authorityAudience;
            // When no directory id is given, the tenant id of every application built later is an
            // empty string.
            this.directoryId = directoryId.HasValue ? directoryId.ToString() : string.Empty;
        }

        #region Interfaz IDirectoryService

        /// <summary>
        /// Valida un usuario del modelo de seguridad nativo.
        /// </summary>
        ///  <param name="userName">Nombre de usuario, en la forma dominio\usuario, o directamente en la forma usuario, si el dominio es el local</param>
        /// <param name="password">Password del usuario</param>
        /// <returns>True si el usuario existe, false en caso contrario</returns>
        public bool LogOnUser(string userName, string password, out string localLogon)
        {
            bool result;

            PublicClientApplicationOptions options = new PublicClientApplicationOptions();
            // Enum.Parse is case-sensitive here and throws if authorityAudience is null or names
            // no AadAuthorityAudience member, so a bad configuration fails before any network
            // call.
            options.AadAuthorityAudience = (AadAuthorityAudience)Enum.Parse(typeof(AadAuthorityAudience), authorityAudience);
            options.AzureCloudInstance = AzureCloudInstance.AzurePublic;
            options.ClientId = clientId;
            options.TenantId = directoryId;
            var app = PublicClientApplicationBuilder.CreateWithApplicationOptions(options).Build();

            try
            {
                // .Result blocks until the request completes and wraps any failure in an
                // AggregateException, which is why the catch block inspects InnerException rather
                // than the exception itself.
                var authResult = app.AcquireTokenByUsernamePassword(GetScopes(), userName, new NetworkCredential(string.Empty, password).SecurePassword).ExecuteAsync().Result;
                localLogon = userName;
                result = authResult != null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is MsalServiceException productEx)
                {
                    // The codes are matched as text inside the message, not through a separate
                    // error-code property, so any message containing either code counts as a
                    // rejected login.
                    string errorCode = productEx.Message ?? string.Empty;
                    if (errorCode.Contains(this._aadBadPassword) || errorCode.Contains(this._aadInvalidUser))
                    {
                        localLogon = userName;
                        result = false;
                    }
                    else
                        throw;
                }
                else
                    throw;
            }
            return result;
        }

        /// <summary>
        /// Comprueba la existencia de un nombre de usuario en el directorio activo.
        /// </summary>
        /// <param name="userName">Nombre de usuario (login name)</param>
        /// <returns>True si el usuario existe, false en caso contrario</returns>
        public bool ExistsUser(string userName)
        {
            PublicClientApplicationOptions options = new PublicClientApplicationOptions();
            options.AadAuthorityAudience = (AadAuthorityAudience)Enum.Parse(typeof(AadAuthorityAudience), this.authorityAudience);
            options.AzureCloudInstance = AzureCloudInstance.AzurePublic;
            options.ClientId = this.clientId;
            options.TenantId = this.directoryId;
            var app = PublicClientApplicationBuilder.CreateWithApplicationOptions(options).Build();

            // .Result blocks until the lookup completes; a null account is reported as a user that
            // does not exist.
            var account = app.GetAccountAsync(userName).Result;
            return account != null;
        }
        #endregion

    }
}
