using BundleTransformer.Core.Transformers;
using System.Web.Optimization;

namespace Fennorix.Shared.Mvc.Site.Helpers
{
    /// <summary>
    /// A script bundle minified by <see cref="JsMinifier"/>.
    /// </summary>
    public class JsBundle : Bundle
    {
        public JsBundle(string virtualPath) : base(virtualPath, new ScriptTransformer(new JsMinifier()))
        {
        }
    }
}
