using System;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// The form-designer service at a base URL.
    /// </summary>
    public class QformConnection : IQformConnection
    {
        private readonly Uri baseUri;

        public QformConnection(string serverUrl)
        {
            // Exactly one trailing slash, so relative paths such as "api/Form/..." resolve under
            // the base path instead of replacing its last segment.
            baseUri = new Uri(serverUrl.TrimEnd('/') + "/");
        }

        public IQformJwtClient GetJwtClient(string jwt)
        {
            return new QformJwtClient(baseUri, jwt);
        }

        public QformClient GetClient(string authCookie, Guid tenantId)
        {
            return new QformClient(baseUri, authCookie, tenantId);
        }
    }
}
