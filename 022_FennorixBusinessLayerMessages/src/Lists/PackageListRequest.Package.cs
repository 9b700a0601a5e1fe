using System;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    public partial class PackageListRequest
    {
        public PackageListRequest()
        {
        }

        /// <summary>
        /// A list of the package's items.
        /// </summary>
        public PackageListRequest(Guid packageId)
        {
            PackageId = packageId;
        }
    }
}
