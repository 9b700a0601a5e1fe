/*
 * Declares the DocuSign operations: JWT authentication with Credentials, user account and access
 * token setup, envelope API setup, then sending, reading and updating envelopes by ID and fetching
 * an envelope's documents as one Stream.
 */
using System.IO;
using DocuSign.eSign.Api;
using DocuSign.eSign.Client;
using DocuSign.eSign.Client.Auth;
using DocuSign.eSign.Model;
using System.Security.Cryptography.X509Certificates;

namespace Fennorix.Integrations.DocuSign
{
    using OAuth = global::DocuSign.eSign.Client.Auth.OAuth;

    public interface IDocuSignConnection
    {
        OAuth.OAuthToken AuthenticateWithJwt(Credentials credentials);
        void InitializeUserAccount(Credentials credentials);
        DocuSignClient CreateDocuSignClient();
        void InitializeEnvelopeApi();
        void UpdateEnvelope(string envelopeId, Envelope envelopeUpdated);
        Envelope GetEnvelope(string envelopeId);
        string SendEnvelope(EnvelopeDefinition env);
        void InitializeAccessToken(Credentials credentials);
        Stream GetDocuments(string envelopeId);
    }
}
