/*
 * Lets a bundle keep its files in the order they were added. NonOrdering replaces the bundle's
 * orderer with one that passes the file sequence through unchanged, then returns the same bundle
 * so calls can be chained.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Optimization;

namespace Fennorix.BPM.Mvc.Site
{
    class NonOrderingBundleOrderer : IBundleOrderer
    {
        public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
        {
            return files;
        }
    }

    static class BundleExtentions
    {
        public static Bundle NonOrdering(this Bundle bundle)
        {
            bundle.Orderer = new NonOrderingBundleOrderer();
            return bundle;
        }
    }
}
