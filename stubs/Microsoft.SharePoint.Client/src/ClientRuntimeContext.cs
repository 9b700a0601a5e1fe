// Stand-in for the SharePoint client object model (CSOM: Microsoft.SharePoint.Client and
// Microsoft.SharePoint.Client.Runtime), which no package registry here serves. It holds only the
// members this code base calls. Objects passed to Load are read when ExecuteQuery runs, from the
// site's REST endpoint ({site}/_api/..., JSON without metadata), with the context's credentials.
namespace Microsoft.SharePoint.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using Newtonsoft.Json.Linq;

    public enum ClientAuthenticationMode
    {
        Default,
        FormsAuthentication,
        Anonymous
    }

    public class ClientRuntimeContext : IDisposable
    {
        private readonly List<Action> pendingQueries = new List<Action>();

        public ClientRuntimeContext(string webFullUrl)
        {
            if (webFullUrl == null)
            {
                throw new ArgumentNullException(nameof(webFullUrl));
            }

            Url = webFullUrl;
        }

        public string Url { get; }

        public ICredentials Credentials { get; set; }

        public ClientAuthenticationMode AuthenticationMode { get; set; }

        public void Load<T>(T clientObject) where T : ClientObject
        {
            AddQuery(() => clientObject.Fill(Get(clientObject.Path, clientObject.Body)));
        }

        /// <summary>
        /// Runs the queued loads in the order they were queued; the queue is emptied even when one fails.
        /// </summary>
        public virtual void ExecuteQuery()
        {
            var queries = pendingQueries.ToArray();
            pendingQueries.Clear();
            foreach (var query in queries)
            {
                query();
            }
        }

        internal void AddQuery(Action query)
        {
            pendingQueries.Add(query);
        }

        /// <summary>
        /// The JSON the site's REST endpoint answers: a GET, or a POST of the body where one is given.
        /// </summary>
        internal JToken Get(string relativePath, JToken body = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + "/_api/" + relativePath);
            request.Method = body == null ? "GET" : "POST";
            request.Accept = "application/json;odata=nometadata";
            if (AuthenticationMode != ClientAuthenticationMode.Anonymous)
            {
                request.Credentials = Credentials;
            }

            if (body != null)
            {
                request.ContentType = "application/json;odata=nometadata";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(body.ToString());
                }
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return JToken.Parse(reader.ReadToEnd());
            }
        }

        public void Dispose()
        {
            pendingQueries.Clear();
        }
    }

    public class ClientContext : ClientRuntimeContext
    {
        public ClientContext(string webFullUrl) : base(webFullUrl)
        {
            Web = new Web(this);
        }

        public Web Web { get; }
    }

    public abstract class ClientObject
    {
        protected ClientObject(ClientRuntimeContext context, string path)
        {
            Context = context;
            Path = path;
        }

        public ClientRuntimeContext Context { get; }

        internal string Path { get; }

        /// <summary>
        /// What a load posts to the object's path (null: the object is read with a GET).
        /// </summary>
        internal virtual JToken Body => null;

        internal abstract void Fill(JToken json);
    }

    public abstract class ClientObjectCollection<T> : ClientObject, IEnumerable<T> where T : ClientObject
    {
        private readonly List<T> items = new List<T>();

        protected ClientObjectCollection(ClientRuntimeContext context, string path) : base(context, path)
        {
        }

        public int Count => items.Count;

        protected abstract T CreateItem(JToken json);

        internal override void Fill(JToken json)
        {
            items.Clear();
            foreach (var itemJson in json["value"] ?? new JArray())
            {
                var item = CreateItem(itemJson);
                item.Fill(itemJson);
                items.Add(item);
            }
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ClientResult<T>
    {
        public T Value { get; internal set; }
    }

    internal static class OData
    {
        public static string Literal(string value) => "'" + (value ?? string.Empty).Replace("'", "''") + "'";
    }
}
