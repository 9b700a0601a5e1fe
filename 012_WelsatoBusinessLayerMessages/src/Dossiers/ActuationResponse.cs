using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// The reply of the Welsato service to a new actuation.
    /// </summary>
    [Serializable]
    public class ActuationResponse
    {
        public Guid ActuationId { get; set; }

        public long ActuationCorrelativeId { get; set; }
    }
}
