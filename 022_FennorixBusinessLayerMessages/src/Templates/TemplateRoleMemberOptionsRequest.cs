using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Asks for the members that may be picked for a template role (of a version, when given),
    /// filtered by the search text.
    /// </summary>
    [Serializable]
    public class TemplateRoleMemberOptionsRequest
    {
        public Guid RoleId { get; set; }

        public Guid? VersionId { get; set; }

        public string Search { get; set; }
    }
}
