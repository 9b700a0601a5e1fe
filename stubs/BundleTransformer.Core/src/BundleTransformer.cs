// Stand-in for BundleTransformer.Core, not served by the package registry here. A transformer
// turns a bundle's files into assets, passes them through its minifier (none unless one is given)
// and joins them into the bundle's response.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Hosting;
using System.Web.Optimization;
using BundleTransformer.Core.Assets;
using BundleTransformer.Core.Minifiers;

namespace BundleTransformer.Core
{
    public static class Constants
    {
        public static class ContentType
        {
            public const string Css = "text/css";
            public const string Js = "text/javascript";
        }
    }
}

namespace BundleTransformer.Core.Assets
{
    public interface IAsset
    {
        string VirtualPath { get; }
        string Content { get; set; }
        bool Minified { get; set; }
        bool IsStylesheet { get; }
        bool IsScript { get; }
    }

    public class Asset : IAsset
    {
        public Asset(string virtualPath, string content = null)
        {
            VirtualPath = virtualPath;
            Content = content ?? Read(virtualPath);
        }

        public string VirtualPath { get; }
        public string Content { get; set; }
        public bool Minified { get; set; }
        public bool IsStylesheet => VirtualPath.EndsWith(".css", System.StringComparison.OrdinalIgnoreCase);
        public bool IsScript => VirtualPath.EndsWith(".js", System.StringComparison.OrdinalIgnoreCase);

        private static string Read(string virtualPath)
        {
            var provider = HostingEnvironment.VirtualPathProvider;
            if (provider == null || !provider.FileExists(virtualPath))
            {
                return string.Empty;
            }

            using (var reader = new StreamReader(provider.GetFile(virtualPath).Open()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}

namespace BundleTransformer.Core.Minifiers
{
    public interface IMinifier
    {
        IAsset Minify(IAsset asset);
        IList<IAsset> Minify(IList<IAsset> assets);
    }

    /// <summary>
    /// Leaves assets as they are.
    /// </summary>
    public sealed class NullMinifier : IMinifier
    {
        public IAsset Minify(IAsset asset)
        {
            return asset;
        }

        public IList<IAsset> Minify(IList<IAsset> assets)
        {
            return assets;
        }
    }
}

namespace BundleTransformer.Core.Transformers
{
    public abstract class TransformerBase : IBundleTransform
    {
        protected TransformerBase(IMinifier minifier, string contentType)
        {
            Minifier = minifier ?? new NullMinifier();
            ContentType = contentType;
        }

        public IMinifier Minifier { get; set; }

        public string ContentType { get; }

        public void Process(BundleContext context, BundleResponse response)
        {
            // Here files go straight to the minifier, while BundleTransformer first runs
            // translators and postprocessors over them.
            IList<IAsset> assets = response.Files.Select(f => (IAsset)new Asset(f.IncludedVirtualPath)).ToList();
            assets = Minifier.Minify(assets);
            var content = new StringBuilder();
            foreach (var asset in assets)
            {
                content.AppendLine(asset.Content);
            }

            response.Content = content.ToString();
            response.ContentType = ContentType;
        }
    }

    public sealed class StyleTransformer : TransformerBase
    {
        public StyleTransformer(IMinifier minifier = null) : base(minifier, Constants.ContentType.Css)
        {
        }
    }

    public sealed class ScriptTransformer : TransformerBase
    {
        public ScriptTransformer(IMinifier minifier = null) : base(minifier, Constants.ContentType.Js)
        {
        }
    }
}
