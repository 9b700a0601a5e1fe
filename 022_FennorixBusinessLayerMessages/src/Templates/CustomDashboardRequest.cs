using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Which dashboards to read: a package's, with or without those it inherits, or a user's own.
    /// </summary>
    [Serializable]
    public class CustomDashboardRequest : BaseRequestWithSession, IPackageRequest
    {
        public CustomDashboardRequest()
        {
        }

        public CustomDashboardRequest(Guid packageId)
        {
            PackageId = packageId;
        }

        public Guid PackageId { get; set; }
        public bool IncludeInherited { get; set; }
        public bool HighlightOnly { get; set; }
    }
}
