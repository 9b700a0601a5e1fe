/*
 * Holds the fixed strings and limits for an HTTPS client-credentials token request and for
 * creating, querying and downloading signer-process documents, plus localized titles for signature
 * details.
 */
using Fennorix.Integrations.Properties;

namespace Fennorix.Integrations.TuID
{
    public static class TuIDConnectionConsts
    {
        // Connection
        public const string HttpsScheme = "https";
        /// <summary>
        /// Paths here have no leading slash, so they are relative to the service base address.
        /// </summary>
        public const string TokenEndpoint = "trustedx-authserver/oauth";
        public const string TokenPath = "token";
        public const string GrantType = "client_credentials";
        public const string Scope = "urn:safelayer:eidas:sign:process:document";
        /// <summary>
        /// Basic carries the client credentials for the token request, while Bearer carries the
        /// token on the later calls.
        /// </summary>
        public const string AuthorizationScheme = "Basic";

        // Sign Process
        public const string SignerProcessesEndpoint = "trustedx-resources/esignsp/v2/signer_processes";
        /// <summary>
        /// The {0} placeholder must be filled, for example with string.Format, before use.
        /// </summary>
        public const string SignProcessEndpoint = "trustedx-resources/esignsp/v2/signer_processes/{0}";
        /// <summary>
        /// The {0} placeholder takes the document segment that precedes /content.
        /// </summary>
        public const string GetDocumentEndpoint = "trustedx-resources/esignsp/v2/documents/{0}/content";
        public const string BearerScheme = "Bearer";

        // Sign Process Parameters
        public const string ProcessFieldName = "process";
        public const string DocumentFieldName = "document";
        public const string ProcessType = "urn:safelayer:eidas:processes:document:sign:esigp";
        public const string SignaturePolicyId = "urn:safelayer:eidas:policies:sign:document:pdf";
        public const string TypePadesBes = "pades-bes";
        public const string DefaultDigestAlgorithm = "sha256";
        public const string SignatureFieldNamePrefix = "user_signature_";
        public const string LastPage = "last";

        // Http Headers
        public const string ContentTypeApplicationJson = "application/json";
        public const string ContentTypeApplicationPdf = "application/pdf";
        /// <summary>
        /// A value of 1 allows only one document per signer process.
        /// </summary>
        public const int MaxDocumentsPerSignProcess = 1;

        // SignProcess Status
        public const string FinishedStatus = "finished";

        // Signature Details Language Tags
        public static string SignatureDetailNameTitle => Resources.TuID_SignatureDetailNameTitle;
        public static string SignatureDetailDateTitle => Resources.TuID_SignatureDetailDateTitle;
    }
}
