using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Request to search for an item in a package.
    /// </summary>
    [Serializable]
    public class SearchPackageItemRequest : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Name of the item to search (like)
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Type of item being sought.
        /// </summary>
        public TemplateItemType ItemType { get; set; }
        /// <summary>
        /// Location of item being sought.
        /// </summary>
        public SearchPackageItemLocation Location { get; set; }
        /// <summary>
        /// Id of the package of the item being sought (required if the Location is set to the Package).
        /// </summary>
        public Guid PackageId { get; set; }
        /// <summary>
        /// Id of the package of item being sought (required if the Location is set to the Code)
        /// </summary>
        public Int64 PackageCorrelativeId { get; set; }
    }
}
