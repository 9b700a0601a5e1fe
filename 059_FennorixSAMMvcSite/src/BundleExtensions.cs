using System.Web.Optimization;

namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// Keeps a bundle's files in the order they were included.
    /// </summary>
    internal static class BundleExtensions
    {
        public static Bundle ForceOrdered(this Bundle bundle)
        {
            bundle.Orderer = new InputOrderBundleOrderer();
            return bundle;
        }
    }
}
