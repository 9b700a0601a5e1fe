/*
 * Bundle registration hook that adds nothing to the collection it receives.
 */
using System.Web;
using System.Web.Optimization;

namespace Fennorix.Web.ServicesAPI
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
        }
    }
}
