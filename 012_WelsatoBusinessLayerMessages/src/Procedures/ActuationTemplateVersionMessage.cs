using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// An actuation template version allowed in a procedure version.
    /// </summary>
    [Serializable]
    public class ActuationTemplateVersionMessage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
