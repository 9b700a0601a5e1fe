using System;

namespace Fennorix.Web.Services.Messages
{
    public class PackageViewDataRequest
    {
        public Guid ViewId { get; set; }
        public Guid PackageId { get; set; }
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
        public ParameterValue[] ParameterValues { get; set; }
    }
}
