using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Qframework.Common
{
    public class UrlBuilder
    {
        public string Protocol { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }

        public List<string> Path { get; set; }

        public Dictionary<string, string> QueryParameters { get; set; }

        public UrlBuilder(string baseUrl)
        {
            Uri uri = new Uri(baseUrl);

            Protocol = uri.Scheme;
            Host = uri.Host;
            Port = uri.Port;

            // Empty entries are dropped, so "/a//b/" becomes ["a","b"] and the trailing slash is
            // lost when rebuilt.
            Path = uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            QueryParameters = new Dictionary<string, string>();

            var queryParams = uri.Query.TrimStart('?').Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var param in queryParams)
            {
                // Splitting on the first '=' only keeps the rest of the value, so "x=a=b"
                // yields "a=b".
                var parts = param.Split(new char[] { '=' }, 2);
                // Only the value is URL-decoded; the key keeps its encoded form, and a duplicate
                // key such as "a=1&a=2" keeps the last value.
                QueryParameters[parts[0]] = parts.Length > 1 ? HttpUtility.UrlDecode(parts[1]) : string.Empty;
            }
        }

        /// <summary>
        /// Add a query parameter. This will overwrite existing parameters with the same key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddParameter(string key, Object value)
        {
            // Throws on a null value.
            QueryParameters[key] = value.ToString();
        }

        public void AppendPath(string path)
        {
            Path.AddRange(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public string Build()
        {
            StringBuilder sb = new StringBuilder(Protocol + "://" + Host);

            if (!IsDefaultPort() && Port >= 0 && Port <= 65535)
            {
                sb.Append(string.Format(":{0}", Port));
            }

            if (Path.Count > 0)
            {
                sb.Append("/");
                sb.Append(string.Join("/", Path));
            }

            if (QueryParameters.Count > 0)
            {
                sb.Append("?");
                // Keys are written as stored without encoding; only values are encoded, with
                // spaces becoming '+'.
                sb.Append(string.Join("&", QueryParameters.Select(x => x.Key + "=" + HttpUtility.UrlEncode(x.Value))));
            }

            return sb.ToString();
        }

        private bool IsDefaultPort()
        {
            // Comparison is case-sensitive; Uri.Scheme is lowercase, but a Protocol set afterwards
            // may not be.
            if (Protocol == "http" && Port == 80)
            {
                return true;
            }

            if (Protocol == "https" && Port == 443)
            {
                return true;
            }

            return false;
        }
    }
}
