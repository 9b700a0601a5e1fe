using System;
using Fennorix.BusinessLayer.Interfaces;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A user or group that security roles and flow roles hold (organization area; only what the
    /// flow run time reads).
    /// </summary>
    public class SecurityMember : IFlowRoleMember
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
