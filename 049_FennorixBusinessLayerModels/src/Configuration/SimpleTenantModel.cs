using System;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// An active tenant: its id, name and the host name part its sites answer under.
    /// </summary>
    public class SimpleTenantModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string UrlDomain { get; set; }
    }
}
