using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Replaces a member's views of a tray with the views listed, in that order.
    /// </summary>
    [Serializable]
    public class UpdateTemplateTrayViewRequest : BaseRequestWithSession
    {
        public Guid TrayId { get; set; }
        public Guid MemberId { get; set; }
        public List<Guid> ViewIds { get; set; }
    }
}
