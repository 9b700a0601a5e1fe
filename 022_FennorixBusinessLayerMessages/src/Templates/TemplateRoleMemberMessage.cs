using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Has no members, so an instance carries no data when serialized.
    /// </summary>
    [Serializable]
    public class TemplateRoleMemberMessage
    {
    }
}
