using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Output
{
    /// <summary>The outcome of an operation; ObjectId names the object it created.</summary>
    public class ActionResultDto
    {
        public bool Success { get; set; } = true;
        public string Message { get; set; }
        public Guid? ObjectId { get; set; }
    }
}
