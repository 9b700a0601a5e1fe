using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Qframework.BackEnd.BusinessActions;

namespace Fennorix.BackEnd.BusinessActions.DataSource
{
    /// <summary>
    /// The design of a REST web service data source: the service's method called as the designer
    /// configures it, its JSON answer given as rows of the values by their paths.
    /// </summary>
    public class RestWebServiceDataSourceAction : BaseActionWithSession
    {
        public RestWebServiceDataSourceAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// One row for each item of an array answer (one for an object); each row holds the
        /// values of the mapped properties under their columns, or, with no mapping, every value
        /// under its path ("customer.address.city").
        /// </summary>
        public List<Dictionary<string, object>> TestRestWebServiceQuery(string url, bool useNetworkCredentials, string userName, string password, string method, string httpMethod,
            IDictionary<string, string> headers, string inputObject, IDictionary<string, string> columnMappings)
        {
            var request = (HttpWebRequest)WebRequest.Create(string.IsNullOrEmpty(method) ? url : url.TrimEnd('/') + "/" + method.TrimStart('/'));
            request.Method = httpMethod;
            request.Accept = "application/json";
            request.Credentials = useNetworkCredentials ? CredentialCache.DefaultCredentials : string.IsNullOrEmpty(userName) ? null : new NetworkCredential(userName, password);
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                request.Headers[header.Key] = header.Value;
            }
            if (httpMethod != "GET" && !string.IsNullOrEmpty(inputObject))
            {
                byte[] body = Encoding.UTF8.GetBytes(inputObject);
                request.ContentType = "application/json";
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            JToken answer;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                answer = JToken.Parse(reader.ReadToEnd());
            }
            IEnumerable<JToken> items = answer is JArray ? answer.Children() : new[] { answer };
            return items.Select(item => columnMappings != null && columnMappings.Count > 0
                    ? columnMappings.ToDictionary(m => m.Key, m => (item.SelectToken(m.Value) as JValue)?.Value)
                    : item.SelectTokens("..*").OfType<JValue>().ToDictionary(v => v.Path.Substring(item.Path.Length).TrimStart('.'), v => v.Value))
                .ToList();
        }
    }
}
