// Part of the IIS stand-in (see Program.cs): one request of an HttpListenerContext as ASP.NET
// sees it. Paths map under the application folder; the reply is held until the end of the
// request, then sent with its length.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace WebHost
{
    public sealed class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly string appVirtualPath;
        private readonly string appPhysicalPath;
        private readonly MemoryStream body = new MemoryStream();
        private bool ended;

        public ListenerWorkerRequest(HttpListenerContext context, string appVirtualPath, string appPhysicalPath)
        {
            this.context = context;
            this.appVirtualPath = appVirtualPath;
            this.appPhysicalPath = appPhysicalPath;
        }

        public override string GetUriPath() => context.Request.Url.LocalPath;

        public override string GetQueryString() => context.Request.Url.Query.TrimStart('?');

        public override byte[] GetQueryStringRawBytes() => Encoding.UTF8.GetBytes(GetQueryString());

        public override string GetRawUrl() => context.Request.RawUrl;

        public override string GetHttpVerbName() => context.Request.HttpMethod;

        public override string GetHttpVersion() => "HTTP/" + context.Request.ProtocolVersion;

        public override string GetProtocol() => "http";

        /// <summary>
        /// HTTPS requests are reported as plain HTTP here, unlike under IIS.
        /// </summary>
        public override bool IsSecure() => false;

        public override string GetRemoteAddress() => context.Request.RemoteEndPoint.Address.ToString();

        public override int GetRemotePort() => context.Request.RemoteEndPoint.Port;

        public override string GetLocalAddress() => context.Request.LocalEndPoint.Address.ToString();

        public override int GetLocalPort() => context.Request.LocalEndPoint.Port;

        public override string GetServerName() => context.Request.Url.Host;

        public override string GetAppPath() => appVirtualPath;

        public override string GetAppPathTranslated() => appPhysicalPath;

        public override string GetFilePath() => GetUriPath();

        public override string GetFilePathTranslated() => MapPath(GetFilePath());

        /// <summary>
        /// Always empty, so trailing path info stays in the file path; IIS splits it off.
        /// </summary>
        public override string GetPathInfo() => string.Empty;

        public override string MapPath(string virtualPath)
        {
            var relative = virtualPath ?? string.Empty;
            if (appVirtualPath != "/" && relative.StartsWith(appVirtualPath, StringComparison.OrdinalIgnoreCase))
            {
                relative = relative.Substring(appVirtualPath.Length);
            }

            return Path.Combine(appPhysicalPath, relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "SERVER_SOFTWARE":
                    return "WebHost";
                case "HTTPS":
                    return "off";
                case "HTTP_HOST":
                    return context.Request.Headers["Host"];
                // Other server variables, such as REMOTE_ADDR, come back empty here, where IIS
                // fills them.
                default:
                    return string.Empty;
            }
        }

        public override string GetKnownRequestHeader(int index) => context.Request.Headers[GetKnownRequestHeaderName(index)];

        public override string GetUnknownRequestHeader(string name) => context.Request.Headers[name];

        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new List<string[]>();
            foreach (string name in context.Request.Headers)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new[] { name, context.Request.Headers[name] });
                }
            }

            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => null;

        public override bool IsEntireEntityBodyIsPreloaded() => false;

        public override int ReadEntityBody(byte[] buffer, int size) => context.Request.InputStream.Read(buffer, 0, size);

        public override int ReadEntityBody(byte[] buffer, int offset, int size) => context.Request.InputStream.Read(buffer, offset, size);

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        /// <summary>
        /// The listener sets the length, chunking and connection itself; the others pass as they
        /// are.
        /// </summary>
        public override void SendUnknownResponseHeader(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "content-length":
                case "transfer-encoding":
                case "connection":
                case "keep-alive":
                case "server":
                case "date":
                    return;
                case "content-type":
                    context.Response.ContentType = value;
                    return;
                default:
                    context.Response.AppendHeader(name, value);
                    return;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                var read = file.Read(buffer, 0, buffer.Length);
                body.Write(buffer, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException("Replies from file handles are not served.");
        }

        /// <summary>
        /// Nothing is sent on a flush; output reaches the client only at EndOfRequest, unlike under
        /// IIS.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            if (ended)
            {
                return;
            }

            ended = true;
            try
            {
                context.Response.ContentLength64 = body.Length;
                body.WriteTo(context.Response.OutputStream);
            }
            finally
            {
                context.Response.Close();
            }
        }

        public override void CloseConnection()
        {
            context.Response.KeepAlive = false;
        }
    }
}
