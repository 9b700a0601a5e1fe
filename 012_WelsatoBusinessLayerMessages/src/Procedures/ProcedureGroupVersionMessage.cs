using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A group of a procedure version.
    /// </summary>
    [Serializable]
    public class ProcedureGroupVersionMessage
    {
    }
}
