using System;

namespace Welsato.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A permission granted on a dossier, actuation or section.
    /// </summary>
    [Serializable]
    public class SecurityPermissionMessage
    {
    }
}
