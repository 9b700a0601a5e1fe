using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A procedure, filed under a section.
    /// </summary>
    [Serializable]
    public class ProcedureMessage
    {
        public Guid SectionId { get; set; }
    }
}
