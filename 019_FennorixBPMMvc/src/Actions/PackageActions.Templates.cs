using System;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.Request;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class PackageActions
    {
        /// <summary>
        /// The working copy of the first package the template panels name: the package, else the item
        /// inside it, else the item inside that.
        /// </summary>
        public Task<PackageBaseModel> GetPackageTempModel(Guid? packageId, Guid? itemId, Guid? subItemId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return GetPackageTempModel(new SimplePackageRequest { Id = (packageId ?? itemId ?? subItemId).GetValueOrDefault() }, cancellationToken);
        }
    }
}
