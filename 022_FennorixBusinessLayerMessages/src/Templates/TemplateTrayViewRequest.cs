using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The views of one tray for a member (an empty member for the shared list).
    /// </summary>
    [Serializable]
    public class TemplateTrayViewRequest : BaseRequestWithSession
    {
        public Guid TrayId { get; set; }
        public Guid MemberId { get; set; }
    }
}
