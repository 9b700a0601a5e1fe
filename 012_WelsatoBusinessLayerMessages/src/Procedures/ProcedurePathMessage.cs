/*
 * Holds an ordered list of path elements and a flag, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class ProcedurePathMessage
    {
        public bool IsFixed { get; set; }

        public List<ProcedurePathElementMessage> PathElements { get; set; }
    }
}
