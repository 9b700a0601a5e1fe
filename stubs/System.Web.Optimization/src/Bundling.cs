// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization), not served by the
// package registry here. Bundles list their files; a bundle's response is its files, in the
// orderer's order, joined and passed through its transforms. Styles/Scripts.Render write one tag
// per file, or one tag for the bundle's address when BundleTable.EnableOptimizations is on and the
// site serves bundles with BundleHandler.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }

    public interface IBundleOrderer
    {
        IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files);
    }

    public class BundleFile
    {
        public BundleFile(string includedVirtualPath)
        {
            IncludedVirtualPath = includedVirtualPath;
        }

        public string IncludedVirtualPath { get; }
    }

    public class BundleContext
    {
        public BundleContext(HttpContextBase context, BundleCollection collection, string bundleVirtualPath)
        {
            HttpContext = context;
            BundleCollection = collection;
            BundleVirtualPath = bundleVirtualPath;
        }

        public HttpContextBase HttpContext { get; }
        public BundleCollection BundleCollection { get; }
        public string BundleVirtualPath { get; }
    }

    public class BundleResponse
    {
        public BundleResponse(string content, IEnumerable<BundleFile> files)
        {
            Content = content;
            Files = files;
        }

        public string Content { get; set; }
        public string ContentType { get; set; }
        public IEnumerable<BundleFile> Files { get; set; }
    }

    public class Bundle
    {
        private readonly List<BundleFile> files = new List<BundleFile>();

        public Bundle(string virtualPath, params IBundleTransform[] transforms)
        {
            Path = virtualPath;
            Transforms = new List<IBundleTransform>(transforms ?? new IBundleTransform[0]);
        }

        public string Path { get; }
        public IList<IBundleTransform> Transforms { get; }
        public IBundleOrderer Orderer { get; set; }
        protected virtual string ContentType => "text/plain";

        public IEnumerable<BundleFile> Files => files;

        public virtual Bundle Include(params string[] virtualPaths)
        {
            // Paths are kept as given; the {version} and * wildcards that System.Web.Optimization
            // expands stay literal here.
            files.AddRange(virtualPaths.Select(p => new BundleFile(p)));
            return this;
        }

        public IEnumerable<BundleFile> EnumerateFiles(BundleContext context)
        {
            return Orderer == null ? files : Orderer.OrderFiles(context, files);
        }

        /// <summary>
        /// The files joined in order, each read through the site's virtual path provider, then
        /// passed through the transforms.
        /// </summary>
        public virtual BundleResponse GenerateBundleResponse(BundleContext context)
        {
            var ordered = EnumerateFiles(context).ToList();
            var content = new StringBuilder();
            foreach (var file in ordered)
            {
                content.AppendLine(ReadFile(file.IncludedVirtualPath));
            }

            var response = new BundleResponse(content.ToString(), ordered) { ContentType = ContentType };
            foreach (var transform in Transforms)
            {
                transform.Process(context, response);
            }

            return response;
        }

        private static string ReadFile(string virtualPath)
        {
            var provider = HostingEnvironment.VirtualPathProvider;
            if (provider != null && provider.FileExists(virtualPath))
            {
                using (var reader = new StreamReader(provider.GetFile(virtualPath).Open()))
                {
                    return reader.ReadToEnd();
                }
            }

            return string.Empty;
        }
    }

    public class StyleBundle : Bundle
    {
        /// <summary>
        /// No CssMinify is added, unlike System.Web.Optimization, so styles are served unminified.
        /// </summary>
        public StyleBundle(string virtualPath) : base(virtualPath)
        {
        }

        protected override string ContentType => "text/css";
    }

    public class ScriptBundle : Bundle
    {
        /// <summary>
        /// No JsMinify is added, unlike System.Web.Optimization, so scripts are served unminified.
        /// </summary>
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }

        protected override string ContentType => "text/javascript";
    }

    public class BundleCollection : IEnumerable<Bundle>
    {
        private readonly List<Bundle> bundles = new List<Bundle>();

        public int Count => bundles.Count;

        public void Add(Bundle bundle)
        {
            bundles.RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
            bundles.Add(bundle);
        }

        public Bundle GetBundleFor(string virtualPath)
        {
            return bundles.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }

        public void Clear()
        {
            bundles.Clear();
        }

        public IEnumerator<Bundle> GetEnumerator()
        {
            return bundles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        public static bool EnableOptimizations { get; set; }
    }

    /// <summary>
    /// Serves a bundle's response at the bundle's address (map it in the site's handlers).
    /// </summary>
    public class BundleHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var path = "~" + context.Request.AppRelativeCurrentExecutionFilePath.TrimStart('~');
            var bundle = BundleTable.Bundles.GetBundleFor(path);
            if (bundle == null)
            {
                context.Response.StatusCode = 404;
                return;
            }

            var response = bundle.GenerateBundleResponse(new BundleContext(new HttpContextWrapper(context), BundleTable.Bundles, path));
            context.Response.ContentType = response.ContentType;
            context.Response.Write(response.Content);
        }
    }

    internal static class TagRenderer
    {
        public static IHtmlString Render(string tagFormat, string[] paths)
        {
            var html = new StringBuilder();
            foreach (var path in paths)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(path);
                var urls = bundle == null || BundleTable.EnableOptimizations
                    ? new[] { path }
                    : bundle.EnumerateFiles(new BundleContext(HttpContext.Current == null ? null : new HttpContextWrapper(HttpContext.Current), BundleTable.Bundles, path))
                            .Select(f => f.IncludedVirtualPath).ToArray();
                foreach (var url in urls)
                {
                    // With optimizations on, the bare bundle address is written;
                    // System.Web.Optimization adds a version hash query to it.
                    html.AppendFormat(tagFormat, HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute(url))).AppendLine();
                }
            }

            return new HtmlString(html.ToString());
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return TagRenderer.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return TagRenderer.Render("<script src=\"{0}\"></script>", paths);
        }
    }
}
