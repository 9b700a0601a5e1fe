using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A package of the tree: it holds packages and templates.
    /// </summary>
    public class PackageModel : PackageBaseModel
    {
        public List<PackageBaseModel> SubPackages { get; set; } = new List<PackageBaseModel>();
    }
}
