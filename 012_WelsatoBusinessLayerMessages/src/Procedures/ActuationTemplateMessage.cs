using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// An actuation template a procedure path element can allow or require.
    /// </summary>
    [Serializable]
    public class ActuationTemplateMessage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Its versions, when they are asked for with it; else null.
        /// </summary>
        public List<ActuationTemplateVersionMessage> Versions { get; set; }
    }
}
