using System;

namespace Fennorix.BusinessLayer.BuiltInContent
{
    /// <summary>
    /// One version of a built-in integration.
    /// </summary>
    public class BuiltInIntegrationVersion
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid IntegrationId { get; set; }
    }
}
