using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A tenant as the administration sites show and edit it.
    /// </summary>
    public class TenantModel
    {
        public Guid Id { get; set; }

        public String Name { get; set; }

        public TenantType Type { get; set; }

        public Boolean IsActive { get; set; }

        public DateTime CreationDate { get; set; }

        public String UrlDomain { get; set; }

        public String ExternalDBConnection { get; set; }
    }
}
