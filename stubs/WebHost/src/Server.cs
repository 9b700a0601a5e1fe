// Part of the IIS stand-in (see Program.cs): the application's domain, made by
// ApplicationHost.CreateApplicationHost, listens with HttpListener and hands each request to
// HttpRuntime through a ListenerWorkerRequest.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public sealed class Server : MarshalByRefObject, IRegisteredObject
    {
        private HttpListener listener;
        private string virtualPath;
        private string physicalPath;

        public string Url { get; private set; }

        /// <summary>
        /// Starts the application of the folder under the virtual path; its bin receives this
        /// assembly, which the application's domain loads the server from.
        /// </summary>
        public static Server Start(string folder, int port, string virtualPath)
        {
            // ASP.NET watches the application's files with an inotify instance each (a user has 128 by
            // default); the stand-in serves built folders that don't change, so Mono's watchers are off.
            if (Environment.GetEnvironmentVariable("MONO_MANAGED_WATCHER") == null)
            {
                Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            }

            var bin = Path.Combine(folder, "bin");
            Directory.CreateDirectory(bin);
            var self = typeof(Server).Assembly.Location;
            var copy = Path.Combine(bin, Path.GetFileName(self));
            if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) != File.GetLastWriteTimeUtc(self))
            {
                File.Copy(self, copy, true);
            }

            var server = (Server)ApplicationHost.CreateApplicationHost(typeof(Server), virtualPath, folder);
            server.Listen(port, virtualPath, folder);
            return server;
        }

        public void Listen(int port, string appVirtualPath, string folder)
        {
            virtualPath = appVirtualPath.TrimEnd('/');
            physicalPath = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            Url = "http://127.0.0.1:" + port + virtualPath + "/";
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + virtualPath + "/");
            listener.Start();
            HostingEnvironment.RegisterObject(this);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(state => Process((HttpListenerContext)state), context);
            }
        }

        private void Process(HttpListenerContext context)
        {
            try
            {
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context, virtualPath.Length == 0 ? "/" : virtualPath, physicalPath));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The reply was already sent or the client has gone.
                }
            }
        }

        public void Stop()
        {
            if (listener != null && listener.IsListening)
            {
                listener.Stop();
                listener.Close();
            }
        }

        void IRegisteredObject.Stop(bool immediate)
        {
            Stop();
            HostingEnvironment.UnregisterObject(this);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
