using Fennorix.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// Whether a service is up.
    /// </summary>
    public class ServiceStatusModel
    {
        public ServiceStatus ServiceStatus { get; set; }
    }
}
