using System;

namespace Qframework.Web.Mvc
{
    public static partial class CommonsHelper
    {
        /// <summary>
        /// The root of every tenant's package tree (the id NewPackageRequest.RootPackageId gives).
        /// </summary>
        public static Guid GetRootPackageId()
        {
            return new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940");
        }
    }
}
