using System;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// A built-in integration of a group, as the service task's picker lists it.
    /// </summary>
    public class BuiltInIntegrationModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
