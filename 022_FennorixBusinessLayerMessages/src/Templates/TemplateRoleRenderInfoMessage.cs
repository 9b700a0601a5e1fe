using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// What a form needs to show a template role's field.
    /// </summary>
    [Serializable]
    public class TemplateRoleRenderInfoMessage
    {
        public Guid RoleId { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public short TabOrder { get; set; }
        public bool IsMultiUser { get; set; }
        public bool RestrictsMemberSelection { get; set; }
    }
}
