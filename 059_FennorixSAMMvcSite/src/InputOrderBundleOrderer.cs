/*
 * Keeps bundle files in their given order by returning the incoming sequence unchanged.
 */
using System.Collections.Generic;
using System.Web.Optimization;

internal sealed class InputOrderBundleOrderer : IBundleOrderer
{
    public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
    {
        return files;
    }
}
