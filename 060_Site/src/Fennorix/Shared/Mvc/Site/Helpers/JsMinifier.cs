/*
 * Minifies JavaScript bundle assets with NUglify but never lets a minifier exception escape. If a
 * call throws, the exception is traced and the input comes back unminified.
 */
using BundleTransformer.Core.Assets;
using BundleTransformer.Core.Minifiers;
using BundleTransformer.NUglify.Minifiers;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Web;

namespace Fennorix.Shared.Mvc.Site.Helpers
{
    internal class JsMinifier : IMinifier
    {
        readonly NUglifyJsMinifier _minifier = new NUglifyJsMinifier();

        public IAsset Minify(IAsset asset)
        {
            try
            {
                return _minifier.Minify(asset);
            }
            catch(Exception ex)
            {
                Tracer.Instance.Trace(ex);
                // The original asset is returned, so the bundle is still served, just unminified.
                return asset;
            };
        }

        public IList<IAsset> Minify(IList<IAsset> assets)
        {
            try
            {
                return _minifier.Minify(assets);
            }
            catch (Exception ex)
            {
                Tracer.Instance.Trace(ex);
                // A failure anywhere in the list returns every asset unminified, even those that
                // would have succeeded.
                return assets;
            };
        }
    }
}
