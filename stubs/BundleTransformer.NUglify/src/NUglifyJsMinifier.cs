// Stand-in for BundleTransformer.NUglify's script minifier, not served by the package registry
// here: it minifies with NUglify (served). A script NUglify reports errors for is left as it was.
using System.Collections.Generic;
using System.Linq;
using BundleTransformer.Core.Assets;
using BundleTransformer.Core.Minifiers;
using NUglify;

namespace BundleTransformer.NUglify.Minifiers
{
    public sealed class NUglifyJsMinifier : IMinifier
    {
        public IAsset Minify(IAsset asset)
        {
            if (asset.Minified || string.IsNullOrEmpty(asset.Content))
            {
                return asset;
            }

            var result = Uglify.Js(asset.Content, asset.VirtualPath);
            if (!result.HasErrors)
            {
                asset.Content = result.Code;
                asset.Minified = true;
            }

            return asset;
        }

        public IList<IAsset> Minify(IList<IAsset> assets)
        {
            return assets.Select(Minify).ToList();
        }
    }
}
