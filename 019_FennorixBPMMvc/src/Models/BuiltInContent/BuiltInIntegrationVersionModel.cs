using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// A version of a built-in integration: its parameters, connection parameter type and documentation.
    /// </summary>
    public class BuiltInIntegrationVersionModel
    {
        public Guid Id { get; set; }

        public List<BuiltInIntegrationParameterModel> Parameters { get; set; } = new List<BuiltInIntegrationParameterModel>();

        public Guid ConnectionParameterTypeId { get; set; }

        public string DocumentationLink { get; set; }
    }
}
