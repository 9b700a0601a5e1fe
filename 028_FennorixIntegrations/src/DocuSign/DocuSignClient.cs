// Bridge to the served DocuSign.eSign.dll 4.5.2: this code is written for the later API, where the
// client class is DocuSignClient and the Api classes take it. Here the client is ApiClient and the Api
// classes take its Configuration, so DocuSignClient is an ApiClient that converts to its Configuration.
using System.Net;

namespace DocuSign.eSign.Client
{
    public class DocuSignClient : ApiClient
    {
        public DocuSignClient()
        {
        }

        public DocuSignClient(string basePath) : base(basePath, (WebProxy)null)
        {
        }

        public static implicit operator Configuration(DocuSignClient client) => client.Configuration;
    }
}
