using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names the template version a new flow would start from.
    /// </summary>
    [Serializable]
    public partial class NewFlowRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }

        public Guid VersionId { get; set; }
    }
}
