using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A data mapping of a procedure version.
    /// </summary>
    [Serializable]
    public class ProcedureDataMappingMessage
    {
    }
}
