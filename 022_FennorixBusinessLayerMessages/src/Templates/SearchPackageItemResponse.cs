using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Lista de Items Encontrados
    /// </summary>
    [Serializable]
    public class SearchPackageItemResponse
    {
        /// <summary>
        /// Id Template Header, Base Line, Roles or Workflows found
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Name of the item found
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Item type to search
        /// </summary>
        public TemplateItemType ItemType { get; set; }
        /// <summary>
        /// PackageId, TemplateId o BasLineId
        /// </summary>
        public Guid ContainerId { get; set; }
    }
}
