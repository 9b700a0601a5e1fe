using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A procedure, filed under a section, with its versions.
    /// </summary>
    [Serializable]
    public class ProcedureMessage : SimpleProcedureMessage
    {
        public List<ProcedureVersionMessage> Versions { get; set; }
    }
}
