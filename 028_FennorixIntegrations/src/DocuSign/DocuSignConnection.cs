/*
 * Holds a DocuSign session and uses it to send, read and update envelopes. The constructor works
 * in a fixed order: it gets a JWT access token, uses that token to read the user's accounts and
 * keep the first one, then builds an EnvelopesApi against that account's base URI with a bearer
 * header. Every envelope call passes the stored account id, so the three initialization steps must
 * have run first. When the user has not granted consent, token failures become a functional error
 * that carries a consent URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocuSign.eSign.Api;
using DocuSign.eSign.Client;
using DocuSign.eSign.Client.Auth;
using static DocuSign.eSign.Client.Auth.OAuth;
using static DocuSign.eSign.Client.Auth.OAuth.UserInfo;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System.IO;

namespace Fennorix.Integrations.DocuSign
{
    using OAuth = global::DocuSign.eSign.Client.Auth.OAuth;

    public class DocuSignConnection: IDocuSignConnection
    {
        /// <summary>
        /// Set by InitializeAccessToken; both the user info lookup and the bearer header read it.
        /// </summary>
        private OAuthToken _accessToken;
        private readonly string _devCenterPage = "https://developers.docusign.com/platform/auth/consent";
        /// <summary>
        /// Supplies BaseUri for the REST client and AccountId for every envelope call; it is null
        /// when user info lists no accounts.
        /// </summary>
        private Account _account;
        private EnvelopesApi _envelopesApi;

        /// <summary>
        /// The order matters because the account lookup needs the token and the envelope client
        /// needs both the token and the account.
        /// </summary>
        public DocuSignConnection(Credentials credentials)
        {
           InitializeAccessToken(credentials);
            InitializeUserAccount(credentials);
            InitializeEnvelopeApi();
        }

        /// <summary>
        /// Request access token using JWT authentication flow
        /// </summary>
        /// <returns>OAuth object with access token</returns>
        public OAuthToken AuthenticateWithJwt(Credentials credentials)
        {
            // The private key text is turned into bytes with ASCII encoding before it is passed to
            // the SDK.
            var privateKeyBytes = Encoding.ASCII.GetBytes(credentials.PrivateKey);
            var docuSignClient = new DocuSignClient();
            var scopes = new List<string> { OAuth.Scope_SIGNATURE, OAuth.Scope_IMPERSONATION };

            // The 1 is the SDK's token lifetime in hours, and the scopes ask for signature and
            // impersonation of ImpersonatedUserId.
            return docuSignClient.RequestJWTUserToken(
                credentials.ClientId,
                credentials.ImpersonatedUserId,
                credentials.AuthServer,
                privateKeyBytes,
                1,
                scopes
            );
        }

        public void InitializeUserAccount(Credentials credentials)
        {
            var docuSignClient = new DocuSignClient();
            // Points the client at the auth server, because user info is served there and not from
            // the account's REST base.
            docuSignClient.SetOAuthBasePath(credentials.AuthServer);
            var oAuthUserInfo = docuSignClient.GetUserInfo(_accessToken.access_token);
            _account = oAuthUserInfo.Accounts.FirstOrDefault();
        }

        public DocuSignClient CreateDocuSignClient()
        {
            // The REST base is the account's BaseUri with /restapi appended.
            var basePath = _account.BaseUri + "/restapi";
            var docuSignClient = new DocuSignClient(basePath);

            // Every request made through this client carries the bearer token fixed at creation,
            // so a later token would need a new client.
            docuSignClient.Configuration.DefaultHeader
                .Add("Authorization", "Bearer " + _accessToken.access_token);

            return docuSignClient;
        }

        public void InitializeEnvelopeApi()
        {
            var docuSignClient = CreateDocuSignClient();
            _envelopesApi = new EnvelopesApi(docuSignClient);
        }

        public void UpdateEnvelope(string envelopeId, global::DocuSign.eSign.Model.Envelope envelopeUpdated)
        {
           _envelopesApi.Update(_account.AccountId, envelopeId, envelopeUpdated);
        }

        public global::DocuSign.eSign.Model.Envelope GetEnvelope(string envelopeId)
        {
            var result = _envelopesApi.GetEnvelope(_account.AccountId, envelopeId);
            return result;
        }

        public Stream GetDocuments(string envelopeId)
        {
            // The document id archive asks DocuSign for all of the envelope's documents as one zip
            // stream, which ExtractFilesFromZip can unpack.
            var docListInfo = _envelopesApi.GetDocument(_account.AccountId, envelopeId, "archive");
            return docListInfo;
        }

        /// <summary>
        /// Sends an envelope based on an envelope definition
        /// </summary>
        public string SendEnvelope(global::DocuSign.eSign.Model.EnvelopeDefinition env)
        {
            var result = _envelopesApi.CreateEnvelope(_account.AccountId, env);
            // Only the new envelope's id is returned to the caller.
            return result.EnvelopeId;
        }

        public void InitializeAccessToken(Credentials credentials)
        {
            try
            {
                _accessToken = AuthenticateWithJwt(credentials);
            }
            catch(ApiException apiExp)
            {
                // A consent error is replaced here by a FunctionalException; any other API error
                // falls through to the rethrow with its stack intact.
                ApiExceptionMessage(apiExp, credentials);
                throw;
            }
            catch
            {
                throw;
            }
        }

        private void ApiExceptionMessage(ApiException apiExp, Credentials credentials)
        {
            // Consent is detected only by this substring in the exception message.
            if (apiExp.Message.Contains("consent_required"))
            {
                // The URL asks for the same impersonation and signature scopes the JWT request
                // uses, and it redirects to the developer center consent page.
                string consentUrl = $"{credentials.AuthServer}/oauth/auth?response_type=code&scope=impersonation%20signature&client_id={credentials.ClientId}&redirect_uri={_devCenterPage}";
                throw new FunctionalException(string.Format(Resources.ConsentRequiredMessage, consentUrl));
            }
        }
    }

}
