/*
 * Pairs a directory service configuration with a directory service type in one object whose
 * properties can both be set.
 */
using Fennorix.BusinessLayer.Models.Security;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    using Qframework.Common;

    public class DirectoryServiceRequestViewModel
    {
        #region Fields & Properties

        /// <summary>
        /// Starts as null, because nothing in this class sets it.
        /// </summary>
        public DirectoryServicePropertiesModel DirectoryServiceConfiguration { get; set; }
        public DirectoryServicesType ServiceType { get; set; }
        #endregion
    }
}
