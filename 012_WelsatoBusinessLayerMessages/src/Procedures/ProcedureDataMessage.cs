using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A data field of a procedure, which tags name.
    /// </summary>
    [Serializable]
    public class ProcedureDataMessage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
