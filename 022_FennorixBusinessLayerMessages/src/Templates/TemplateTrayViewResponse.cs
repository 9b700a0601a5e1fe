using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The views of a tray, in their order; IsCustom when they are the member's own list.
    /// </summary>
    [Serializable]
    public class TemplateTrayViewResponse
    {
        public Guid TrayId { get; set; }
        public Guid MemberId { get; set; }
        public bool IsCustom { get; set; }
        public List<TemplateViewMessage> TrayViews { get; set; }
    }
}
