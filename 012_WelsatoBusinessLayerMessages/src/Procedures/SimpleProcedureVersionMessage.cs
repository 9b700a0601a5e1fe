using System;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// A procedure version in short form.
    /// </summary>
    [Serializable]
    public class SimpleProcedureVersionMessage
    {
    }
}
